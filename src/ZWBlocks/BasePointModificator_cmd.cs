/*
 * Runs the block base point command: it checks the license, picks one block reference and a world
 * point, and hands both to BasePointModificator. Init sets the undo mark through the base class
 * before asking for input. Finalize clears the mark both after the change and when input is
 * missing.
 */
using System;


using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Runtime;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Internal;
using ZwSoft.ZwCAD.ApplicationServices;

using ZWLibrary;


namespace ZWBlocks
{
    public class BasePointModificator_cmd :Ref_cmd
    {
        private Point3d _basePoint;

        /// <summary>
        /// Each run builds a new command object, so the base constructor checks the license and can
        /// show the no-license message every time.
        /// </summary>
        [CommandMethod("PUNKTBAZOWYBLOKU")]
        public static void Run()
        {
            BasePointModificator_cmd cmd = new BasePointModificator_cmd();
            cmd.Evaluate();
        }

        internal void Evaluate()
        {
            // An inactive license stops the run here, after the constructor has already shown its
            // message.
            if (!_lic.GetState().IsActive())
                return;
            try
            {
                // Init prints and swallows every exception. A rejected or cancelled pick leaves an
                // invalid id, and the check below calls Finalize and stops the run.
                Init();


                if (!this.IsInitialized())
                {
                    Finalize();
                    return;
                }
                // Reference and NewOrigin are set before Evaluate, which reads both.
                BasePointModificator modificator = new BasePointModificator();
                modificator.Reference = _refId;
                modificator.NewOrigin = _basePoint;
                modificator.Evaluate();
               
                Finalize();
            }
            catch (System.Exception ex)
            {
                ZWPrinter.Print(ex);
            }
        }

        protected override void Init()
        {
            try
            {
                base.Init();

                askForBlock(ZWBlocksText.Get("IDS_ResetBasePoint_PromptForPoint"));
                askForBasePoint(ZWBlocksText.Get("IDS_ResetBasePoint_PromptForPoint"));
            }
            catch (System.Exception ex)
            {
                ZWPrinter.Print(ex.Message);
            }
        }


        /// <summary>
        /// Hides the base class askForBlock in this class. It ignores an id already set and uses
        /// the only id of the active selection without checking its type; a non-block id is later
        /// printed as an error by the modificator. It prompts only when there is no selection. More
        /// than one selected id throws, and an empty selection leaves the id invalid.
        /// </summary>
        private void askForBlock(string prompt)
        {
            ObjectIdCollection ids = ZWLibrary.SSGet.GetActive();
            
            if (ids==null)
                {
                ZWLibrary.BlockSelector selector = new ZWLibrary.BlockSelector(ZWBlocksText.Get("IDS_ResetBasePoint_SelectBlockPrompt"), ZWBlocksText.Get("IDS_ResetBasePoint_SelectBlockReject"));
                selector.Evaluate();
                _refId = selector.Selected;
                return;
                }

            if (ids.Count==1)
            {
                _refId = ids[0];
                return;
            }

            if (ids.Count > 1)
                throw new System.Exception(ZWBlocksText.Get("IDS_ResetBasePoint_SelectOneBlock"));

        }

        private void askForBasePoint(string prompt)
        {
            ZWLibrary.PointSelector selector = new ZWLibrary.PointSelector(prompt);
            selector.Evaluate();
            _basePoint = selector.Selected;
            // A cancelled point leaves no block to change, so the run stops.
            if (selector.Status != PromptStatus.OK)
                _refId = ObjectId.Null;
        }


        /// <summary>
        /// Only the block id is checked, since _basePoint is a struct.
        /// </summary>
        private bool IsInitialized()
        {
            if (!_refId.IsValid)
                return false;
            return true;
        }


    }
}
