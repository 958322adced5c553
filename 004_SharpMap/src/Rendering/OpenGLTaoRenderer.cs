// Stand-in for the OpenGL (Tao) renderer, the layers' default "hardware" renderer: OpenGL is not
// there under Mono, so it draws in software with GDI+, in world coordinates like the real one.
namespace SharpMap.Rendering
{
    public class OpenGLTaoRenderer : WorldToScreenRendererWrapper
    {
        public OpenGLTaoRenderer() : base(new GdiPrimitivesRenderer())
        {
        }
    }
}
