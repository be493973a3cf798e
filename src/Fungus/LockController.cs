/*
 * Fungus command that sets the tourist controller's locked flag to the chosen value and moves
 * straight on; while it is locked, the player's movement input is ignored.
 */
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Shit Ass",
                 "Lock Controller",
                 "Its locked lets go")]
    [AddComponentMenu("")]
    public class LockController : Command
    {
        [SerializeField]
        protected bool locked;
        public override void OnEnter ()
        {
            TouristController.the.locked = locked;
            Continue();
        }

        public override Color GetButtonColor()
        {
            return new Color32(235, 191, 217, 255);
        }
    }
}
