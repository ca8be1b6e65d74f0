/*
 * Declares pie chart appearance options: ten edge coloring choices and three shadow styles, each
 * with an explicit integer value.
 */
namespace System.Drawing.PieChart {
    public enum EdgeColorType {
        NoEdge = 0,
        SystemColor = 1,
        SurfaceColor = 2,
        DarkerThanSurface = 3,
        DarkerDarkerThanSurface = 4,
        LighterThanSurface = 5,
        LighterLighterThanSurface = 6,
        Contrast = 7,
        EnhancedContrast = 8,
        FullContrast = 9,
    }
    public enum ShadowStyle {
        NoShadow = 0,
        UniformShadow = 1,
        GradualShadow = 2,
    }
}
