// Stand-in for Xamarin.iOS CoreGraphics (CGRect, CGSize): written from the app's calls; not the real framework.
namespace CoreGraphics
{
    public struct CGSize
    {
        public CGSize(nfloat width, nfloat height) { Width = width; Height = height; }
        public nfloat Width { get; set; }
        public nfloat Height { get; set; }
    }

    // Mutable, as the app sets X and Y on a copy. (nfloat x4) takes int/float/nfloat arguments;
    // (double x4) takes mixes with double. NFloat converts implicitly to double, not back, so the first wins when both fit.
    public struct CGRect
    {
        public CGRect(nfloat x, nfloat y, nfloat width, nfloat height) { X = x; Y = y; Width = width; Height = height; }
        public CGRect(double x, double y, double width, double height) : this((nfloat)x, (nfloat)y, (nfloat)width, (nfloat)height) { }
        public nfloat X { get; set; }
        public nfloat Y { get; set; }
        public nfloat Width { get; set; }
        public nfloat Height { get; set; }
        public CGSize Size
        {
            get => new CGSize(Width, Height);
            set { Width = value.Width; Height = value.Height; }
        }
    }
}
