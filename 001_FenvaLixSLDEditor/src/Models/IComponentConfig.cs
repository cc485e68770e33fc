namespace FenvaLix.SLDEditor.Models
{
    /// <summary>
    /// What every kind of diagram component does for the canvas and its history.
    /// </summary>
    public interface IComponentConfig
    {
        /// <summary>
        /// A copy of the same kind with all its state; its Content is a copy too.
        /// </summary>
        object Clone();

        /// <summary>
        /// Takes the state of a history snapshot (same kind) into this live component; true when
        /// anything changed.
        /// </summary>
        bool ReNewStuff(AStuffComponent source, bool isGuidanceVisible);

        /// <summary>
        /// The visual shown inside the component on the canvas.
        /// </summary>
        object CreateContentControl();
    }
}
