namespace PatternGenerator.PatternFileManager
{
    /// <summary>
    /// Node information
    /// </summary>
    public class ProjectExplorerNodeInfo
    {
        /// <summary>
        /// Database id associated with the node
        /// </summary>
        public int ID;

        /// <summary>
        /// Type of node
        /// </summary>
        public Globals.ProjectExplorerNodeType Type;

        /// <summary>
        /// Name of the node
        /// </summary>
        public string Name;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectExplorerNodeInfo"/> class.
        /// </summary>
        public ProjectExplorerNodeInfo(int id, Globals.ProjectExplorerNodeType type, string name)
        {
            // The ID is only meaningful together with Type, since different node types can carry
            // the same number.
            ID = id;
            Type = type;
            Name = name;
        }
    }
}
