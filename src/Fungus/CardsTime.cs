/*
 * Fungus command that starts a card battle: it spawns the board prefab, hands it the encounter and
 * waits for the board's win or lose event. Either outcome destroys the board, stops the block this
 * command runs in and starts the win or lose block by name. OnEnter never calls Continue, so the
 * flow moves on only through those events.
 */
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Cards",
                 "Cards Time",
                 "Lets go and do a battle of card's")]
    [AddComponentMenu("")]
    public class CardsTime : Command
    {
        [SerializeField]
        protected Encounter encounter;
        [SerializeField]
        protected GameObject prefab;
        [SerializeField]
        protected string winBlock;
        [SerializeField]
        protected string loseBlock;
        VisibleBoard board;

        public override void OnEnter()
        {
            board = Instantiate(prefab).GetComponent<VisibleBoard>();
            board.encounter = encounter;
            board.gameObject.SetActive(true);
            board.win += Victory;
            board.lose += Defeat;
        }

        protected void Victory()
        {
            Destroy(board.gameObject);
            StopParentBlock();
            GetFlowchart().ExecuteBlock(winBlock);
        }

        protected void Defeat()
        {
            Destroy(board.gameObject);
            StopParentBlock();
            GetFlowchart().ExecuteBlock(loseBlock);
        }

        /// <summary>
        /// Lists the win and lose blocks as connections of this command; a name is looked up only
        /// when it isn't null.
        /// </summary>
        public override void GetConnectedBlocks(ref System.Collections.Generic.List<Block> connectedBlocks)
        {
            if(winBlock != null)
            {
                connectedBlocks.Add(GetFlowchart().FindBlock(winBlock));
            }
            if (loseBlock != null)
            {
                connectedBlocks.Add(GetFlowchart().FindBlock(loseBlock));
            }
        }

        public override Color GetButtonColor()
        {
            return new Color32(235, 191, 217, 255);
        }
    }
}
