/*
 * NodeCanvas action that ends with a success result as soon as it runs, doing no other work.
 */
using NodeCanvas.Framework;
using RensaNix.SyreTia.AI.Actions;

namespace RensaNix.SyreTia.AI.Actions
{
    public class ReturnSuccess : ActionTask
    {
        protected override void OnExecute()
        {
            base.OnExecute();
            EndAction(true);
        }
    }
}
