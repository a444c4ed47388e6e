#region Using Directives

using System;

#endregion Using Directives

namespace PatternGenerator.PatternFileManager
{
    /// <summary>
    ///  Event Args for add, remove and other actions done on layers
    /// </summary>
    public delegate void LayerEventHandler(object sender, LayerEventArgs e);

    /// <summary>
    /// Event Args for add, remove the layer styles
    /// </summary>
    public delegate void LayerStyleEventHandler(object sender, LayerStyleEventArgs e);

    /// <summary>
    /// Simplest form of LayerEventArgs
    /// </summary>
    public class LayerEventArgs : EventArgs
    {
        /// <summary>
        /// Identifies the layer the Added or Removed event refers to.
        /// </summary>
        public int layerId;
    }
}
