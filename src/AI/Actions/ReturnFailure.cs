/*
 * NodeCanvas action that ends with a failure result as soon as it runs, doing no other work.
 */
using NodeCanvas.Framework;
using RensaNix.SyreTia.AI.Actions;

namespace RensaNix.SyreTia.AI.Actions
{
    public class ReturnFailure : ActionTask
    {
        protected override void OnExecute()
        {
            base.OnExecute();
            EndAction(false);
        }
    }
}
