namespace Poly2Tri
{
    public enum Orientation
    {
        CW,
        CCW,
        /// <summary>
        /// Collinear covers points on one line, which are neither CW nor CCW.
        /// </summary>
        Collinear
    }

    public enum TriangulationMode
    {
        Unconstrained,
        Constrained,
        Polygon
    }

    // The triangulation pipeline is held to only the sweeper for now
    public enum TriangulationAlgorithm
    {
        /// <summary>
        /// As the only member, DTSweep is value 0 and so also the default.
        /// </summary>
        DTSweep
    }
}
