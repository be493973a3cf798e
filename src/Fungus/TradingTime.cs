/*
 * Fungus command that opens the trading screen with the player's current deck and the NPC's deck,
 * then waits. The block continues only when the screen raises dismissed, because OnEnter itself
 * never calls Continue.
 */
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Cards",
                 "Trading Time",
                 "Trade you're got dang cards idiot")]
    [AddComponentMenu("")]
    public class TradingTime : Command
    {
        [SerializeField]
        protected Deck npcDeck;
        [SerializeField]
        protected GameObject prefab;
        TradingScreen screen;

        public override void OnEnter()
        {
            screen = Instantiate(prefab).GetComponent<TradingScreen>();
            screen.playerDeck = PlayerStuff.it.playerDeck;
            screen.npcDeck = npcDeck;
            screen.Fill();
            screen.gameObject.SetActive(true);
            screen.dismissed += Continue;
        }

        public override Color GetButtonColor()
        {
            return new Color32(235, 191, 217, 255);
        }
    }
}
