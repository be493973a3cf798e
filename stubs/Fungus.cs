// Stand-in for the Fungus flowchart library, not the library: only the members that src/ calls.
// Blocks and commands are components on the flowchart's object; a block runs its commands in order,
// each moving on when it calls Continue.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fungus
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CommandInfoAttribute : Attribute
    {
        public CommandInfoAttribute(string category, string commandName, string helpText)
        {
        }
    }

    public class Flowchart : MonoBehaviour
    {
        public Block FindBlock(string blockName) => gameObject.components.OfType<Block>().FirstOrDefault(block => block.blockName == blockName);

        /// <summary>
        /// False, and nothing done, when there is no such block or it is already running.
        /// </summary>
        public bool ExecuteBlock(string blockName)
        {
            var block = FindBlock(blockName);
            if (block == null || block.running)
                return false;
            block.Next();
            return true;
        }

        public bool ExecuteIfHasBlock(string blockName) => FindBlock(blockName) != null && ExecuteBlock(blockName);

        public void StopAllBlocks()
        {
            foreach (var block in gameObject.components.OfType<Block>())
                block.Stop();
        }
    }

    public class Block : MonoBehaviour
    {
        public string blockName;
        public List<Command> commandList = new List<Command>();
        internal int current = -1;

        internal bool running => current >= 0;

        /// <summary>
        /// Runs the next command; on a block that is not running, the first.
        /// </summary>
        internal void Next()
        {
            current++;
            if (current >= commandList.Count)
            {
                current = -1;
                return;
            }
            commandList[current].parentBlock = this;
            commandList[current].OnEnter();
        }

        internal void Stop() => current = -1;
    }

    public class Command : MonoBehaviour
    {
        internal Block parentBlock;

        public virtual void OnEnter()
        {
        }

        /// <summary>
        /// Moves the block on, only if this is the command that it is running.
        /// </summary>
        public void Continue()
        {
            if (parentBlock != null && parentBlock.running && parentBlock.commandList[parentBlock.current] == this)
                parentBlock.Next();
        }

        public void StopParentBlock() => parentBlock?.Stop();

        public Flowchart GetFlowchart() => GetComponent<Flowchart>();

        public virtual Color GetButtonColor() => new Color(1f, 1f, 1f, 1f);

        public virtual void GetConnectedBlocks(ref List<Block> connectedBlocks)
        {
        }
    }
}
