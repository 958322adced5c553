/*
 * Draws the edges of a curvilinear grid coverage without colouring any values. The CurviLinearGrid
 * setter moves the event subscriptions to the new grid and clears the cached renderable grid,
 * extent and simplifier. GetRenderableGrid rebuilds the grid on demand, and OnRenderCore
 * simplifies it for edges before handing it to a GridEdgeRenderer.
 */
using System.ComponentModel;
using System.Drawing;
using DelftTools.Functions;
using DelftTools.Utils.Editing;
using GeoAPI.Extensions.Coverages;
using SharpMap.Api;
using SharpMap.Rendering;

namespace SharpMap.Layers
{
    /// <summary>
    /// Layer for rendering a 2D <see cref="ICoverage"/>
    /// </summary>
    public class CurvilinearGridLayer : GridBaseLayer
    {
        /// <summary>
        /// Created lazily from CurviLinearGrid and kept until the grid object, its coordinate
        /// system or its editing state changes.
        /// </summary>
        private IRenderableGrid renderableGrid;

        /// <summary>
        /// Changing this property, or a CoordinateSystem or IsEditing change on the grid, clears
        /// the cached renderableGrid, extent and quad tree.
        /// </summary>
        private ICoverage curviLinearGrid;

        public ICoverage CurviLinearGrid
        {
            get
            {
                return curviLinearGrid;
            }
            set
            {
                if (curviLinearGrid != null)
                {
                    curviLinearGrid.PropertyChanged -= CurvilinearGridLayerPropertyChanged;
                    curviLinearGrid.ValuesChanged -= CurviLinearGridOnValuesChanged;
                }

                curviLinearGrid = value;
                renderableGrid = null;
                envelope = null;
                GridSimplifier = null;

                if (curviLinearGrid != null)
                {
                    curviLinearGrid.PropertyChanged += CurvilinearGridLayerPropertyChanged;
                    curviLinearGrid.ValuesChanged += CurviLinearGridOnValuesChanged;
                }
            }
        }

        private void CurviLinearGridOnValuesChanged(object sender, FunctionValuesChangingEventArgs args)
        {
            // A values change only requests a redraw; the cached geometry is kept.
            RenderRequired = true;
        }

        public override void Dispose(bool disposeDataSource)
        {
            if (curviLinearGrid != null)
            {
                curviLinearGrid.PropertyChanged -= CurvilinearGridLayerPropertyChanged;
                curviLinearGrid.ValuesChanged -= CurviLinearGridOnValuesChanged;
            }
            base.Dispose(disposeDataSource);
        }

        protected override IRenderableGrid GetRenderableGrid()
        {
            // Built with the single-argument Create, unlike the coverage layers, which also pass a
            // values-at-vertices flag.
            return renderableGrid ?? (renderableGrid = CurvilinearRenderableGrid.Create(CurviLinearGrid));
        }

        protected override void OnRenderCore(Graphics g, ITheme theme)
        {
            // This local shadows the cached field: the optimized grid is used for this draw only,
            // and the base-class renderer does the drawing.
            var renderableGrid = GetOptimizedGrid(GetRenderableGrid(), GridElementType.Edges, -1);
            
            var gridRenderer = new GridEdgeRenderer();
            gridRenderer.Render(renderer, renderableGrid, PerformProjection);
        }

        private void CurvilinearGridLayerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Edits are ignored until editing ends, when the IsEditing notification clears the
            // caches; here the coordinate system property is matched by a literal name.
            if (((IEditableObject)curviLinearGrid).IsEditing)
                return;
        
            if (e.PropertyName == "IsEditing" || e.PropertyName == "CoordinateSystem")
            {
                renderableGrid = null;
                envelope = null;
                GridSimplifier = null;
            }
        }
    }
}
