namespace ChaoticWorkshop.SDK.Graphics
{
    /// <summary>
    /// Passes the scene is drawn in; items may draw differently per pass.
    /// </summary>
    public enum RenderingPass
    {
        /// <summary>
        /// The Main Scene.
        /// </summary>
        MainScene,
        /// <summary>
        /// Shadows.
        /// </summary>
        Shadows,
        /// <summary>
        /// The Diagram pass.
        /// </summary>
        Diagram
    }
}
