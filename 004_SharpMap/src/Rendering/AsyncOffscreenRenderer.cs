/*
 * Keeps a layer responsive by rendering it into an offscreen bitmap on one background queue that
 * every instance shares, while each OnRender call at once draws the last finished bitmap, moved
 * and scaled to fit the current view. OnRender clones the theme and enqueues a RenderJob when the
 * layer asks for one or the view differs from that of the last finished bitmap. Before enqueuing
 * it removes this renderer's jobs that have not started, so only the newest runs. The job renders
 * without holding a lock, then swaps lastBitmap and lastExtent together under swapLock, which
 * RenderLastImage also holds while drawing. A text notice is overlaid while any queued work
 * remains.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SharpMap.Api;
using SharpMap.Api.Layers;

namespace SharpMap.Rendering
{
    public class AsyncOffscreenRenderer : IDisposable
    {
        /// <summary>
        /// One queue is shared by all instances; each drops only its own pending jobs from it.
        /// </summary>
        private static readonly SingleThreadedWorkQueue StaticRenderQueue = new SingleThreadedWorkQueue("Async offscreen renderer");

        private readonly ILayer layer;
        /// <summary>
        /// Extent and bitmap of the last finished job; they are replaced only together under
        /// swapLock, and lastBitmap stays null until the first job completes.
        /// </summary>
        private RectangleF lastExtent;
        private Bitmap lastBitmap;
        private readonly object swapLock = new object();

        public AsyncOffscreenRenderer(ILayer layer)
        {
            this.layer = layer;
        }

        public void OnRender(Graphics g, IMap map, Action<Graphics, IMap, ITheme, IStyle> actualRender, IStyle style = null, bool async = true)
        {
            // The clone is taken on the calling thread, so a queued job renders with the theme as
            // it was at this call even if the layer's theme changes later.
            var theme = layer.Theme == null ? null : (ITheme)layer.Theme.Clone();

            if (!async)
            {
                actualRender(g, map, theme, style);
                return;
            }

            var mapExtent = GetMapViewExtent(map);

            // lastExtent changes only when a job finishes, so while a job waits, every call with
            // the new extent enqueues again; dropping the pending jobs leaves just one per
            // renderer.
            if (layer.RenderRequired || !Equals(lastExtent, mapExtent))
            {
                if (StaticRenderQueue.ActionQueue.Count != 0)
                {
                    // drop pending render jobs, only the newest one matters
                    DropPendingJobs();
                }
                StaticRenderQueue.Enqueue(CreateAsyncRenderAction(map, actualRender, theme, style));
            }

            // The queue is shared, so this counts the work of every renderer, and the notice can
            // show while another layer is busy.
            var isRendering = !StaticRenderQueue.IsIdle || StaticRenderQueue.ActionQueue.Count > 0;
            RenderLastImage(g, map, mapExtent, isRendering);
        }

        private void RenderLastImage(Graphics g, IMap map, RectangleF mapExtent, bool isRendering)
        {
            lock (swapLock)
            {
                if (lastBitmap == null)
                {
                    AddRenderingMessage(g, map, isRendering);
                    return;
                }

                // The whole stored bitmap is the source; all moving and scaling is done through
                // the target rectangle.
                var sourceRect = new RectangleF(0f, 0f, lastBitmap.Width, lastBitmap.Height);

                var deltaX = GetCenter(lastExtent).X - GetCenter(mapExtent).X;
                var deltaY = GetCenter(lastExtent).Y - GetCenter(mapExtent).Y;

                // Zoom of the old image against the current view: a last width of 100 world units
                // and a current width of 50 give scaleX 2, so the old bitmap is drawn twice as
                // large.
                var scaleX = lastExtent.Width / mapExtent.Width;
                var scaleY = lastExtent.Height / mapExtent.Height;

                // Beyond a hundredfold zoom in or out nothing is drawn but the notice.
                if (scaleX < 0.01 || scaleX > 100f)
                {
                    AddRenderingMessage(g, map, isRendering);
                    return;
                }

                var offsetX = deltaX / (float)map.PixelWidth;
                // World Y grows upward (the extent's bottom is WorldTop minus WorldHeight) while
                // screen rows grow downward, hence the sign flip.
                var offsetY = -(deltaY / (float)map.PixelHeight);

                if (Math.Abs(offsetX) > 1e6 || Math.Abs(offsetY) > 1e6)
                {
                    AddRenderingMessage(g, map, isRendering);
                    return;
                }

                // correct for differences between the stored bitmap and the layer image
                scaleX /= (float)lastBitmap.Width / layer.Image.Width;
                scaleY /= (float)lastBitmap.Height / layer.Image.Height;
                // Centers a bitmap whose size differs from the layer image: one that is 100 pixels
                // wider moves 50 pixels left.
                offsetX -= (lastBitmap.Width - layer.Image.Width) / 2f;
                offsetY -= (lastBitmap.Height - layer.Image.Height) / 2f;

                // Scaling about the top-left corner would move the image, so this shift keeps its
                // middle fixed: width 800 at scaleX 2 gives width 1600 and shift -400, so the
                // middle stays at 400.
                var shiftX = -(scaleX * sourceRect.Width - sourceRect.Width) / 2f;
                var shiftY = -(scaleY * sourceRect.Height - sourceRect.Height) / 2f;

                var targetRect = new RectangleF(offsetX + shiftX, offsetY + shiftY, sourceRect.Width * scaleX, sourceRect.Height * scaleY);

                g.DrawImage(lastBitmap, targetRect, sourceRect, GraphicsUnit.Pixel);
                AddRenderingMessage(g, map, isRendering);
            }
        }

        private static void AddRenderingMessage(Graphics g, IMap map, bool isRendering)
        {
            if (!isRendering)
            {
                return;
            }

            var message = NetTopologySuite.Extensions.Properties.Resources.AsyncOffscreenRenderer_AddRenderingMessage_Rendering_in_progress___;
            using (var font = new Font(FontFamily.GenericSansSerif, 10f))
            using (var background = new SolidBrush(Color.White))
            using (var foreground = new SolidBrush(Color.Black))
            {
                var textSize = g.MeasureString(message, font);
                const int left = 5;
                // The text sits at the bottom left, 5 pixels from the edges, on a white box the
                // size of the measured text.
                var top = map.Image.Height - textSize.Height - 5f;

                g.FillRectangle(background, new RectangleF(left, top, textSize.Width, textSize.Height));
                g.DrawString(message, font, foreground, left, top);
            }
        }

        /// <summary>
        /// Takes this renderer's jobs that have not started out of the queue; those of other layers
        /// are queued again in their order.
        /// </summary>
        private void DropPendingJobs()
        {
            var others = new List<Action>();
            Action pending;
            while (StaticRenderQueue.ActionQueue.TryTake(out pending))
            {
                // Every queued action is taken to be a RenderJob.RenderAndSwap delegate, as
                // CreateAsyncRenderAction makes them, so its Target leads to the owning renderer.
                if (((RenderJob)pending.Target).Owner != this)
                {
                    others.Add(pending);
                }
            }
            others.ForEach(StaticRenderQueue.Enqueue);
        }

        private Action CreateAsyncRenderAction(IMap map, Action<Graphics, IMap, ITheme, IStyle> actualRender, ITheme theme, IStyle style)
        {
            var job = new RenderJob
                {
                    map = map,
                    actualRender = actualRender,
                    theme = theme,
                    style = style,
                    Owner = this
                };
            // The delegate's Target is the job, which is how DropPendingJobs finds its Owner.
            return job.RenderAndSwap;
        }

        private static PointF GetCenter(RectangleF rect)
        {
            return new PointF((rect.Left + rect.Right) / 2f, (rect.Top + rect.Bottom) / 2f);
        }

        private static RectangleF GetMapViewExtent(IMap map)
        {
            // Left, bottom, width and height of the view in world units, with the width taken from
            // map.Zoom.
            return new RectangleF((float)map.WorldLeft, (float)(map.WorldTop - map.WorldHeight), (float)map.Zoom, (float)map.WorldHeight);
        }

        public void Dispose()
        {
            // The queue is static: this renderer's pending jobs are dropped, and the wait is for
            // the jobs of every renderer.
            DropPendingJobs();
            StaticRenderQueue.WaitTillIdle();

            if (lastBitmap != null)
            {
                lastBitmap.Dispose();
            }
        }

        private sealed class RenderJob
        {
            public AsyncOffscreenRenderer Owner;
            public IMap map;
            public Action<Graphics, IMap, ITheme, IStyle> actualRender;
            public ITheme theme;
            public IStyle style;

            public void RenderAndSwap()
            {
                // The extent is read before rendering, so the stored extent describes the view the
                // bitmap was drawn for even if the map moves meanwhile.
                var extent = GetMapViewExtent(map);
                var bitmap = new Bitmap(map.Size.Width, map.Size.Height);

                // Rendering runs outside swapLock, so OnRender can keep drawing the old bitmap in
                // the meantime.
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    actualRender(graphics, map, theme, style);
                }

                lock (Owner.swapLock)
                {
                    if (Owner.lastBitmap != null)
                    {
                        // The previous bitmap is freed under the lock, so RenderLastImage never
                        // draws a disposed one.
                        Owner.lastBitmap.Dispose();
                    }
                    Owner.lastBitmap = bitmap;
                    Owner.lastExtent = extent;
                }

                // Tells the layer that a new image is ready.
                Owner.layer.AsynchronousRenderingComplete = true;
            }
        }
    }
}
