// Stand-in for the VerticesEngine game engine: undoable commands.
using System.Collections.Generic;

namespace VerticesEngine.Commands
{
    /// <summary>An action on a scene that can be done, undone and done again.</summary>
    public class vxCommand
    {
        public vxGameplaySceneBase Scene { get; }
        public vxEngine Engine => vxEngine.Instance;
        public string Tag { get; set; } = "";

        public vxCommand(vxGameplaySceneBase scene) { Scene = scene; }

        public virtual void Do() { }
        public virtual void Undo() { }
    }

    /// <summary>Runs commands and keeps them for undo and redo.</summary>
    public class vxCommandManager
    {
        readonly List<vxCommand> done = new List<vxCommand>();
        readonly List<vxCommand> undone = new List<vxCommand>();

        public bool CanUndo => done.Count > 0;
        public bool CanRedo => undone.Count > 0;

        /// <summary>Does the command and keeps it; a new command drops the ones that were undone.</summary>
        public void Add(vxCommand command)
        {
            command.Do();
            done.Add(command);
            undone.Clear();
        }

        public void Undo()
        {
            if (!CanUndo)
                return;
            var command = done[done.Count - 1];
            done.RemoveAt(done.Count - 1);
            command.Undo();
            undone.Add(command);
        }

        public void ReDo()
        {
            if (!CanRedo)
                return;
            var command = undone[undone.Count - 1];
            undone.RemoveAt(undone.Count - 1);
            command.Do();
            done.Add(command);
        }
    }
}
