/*
 * Base layer that draws a 2D coverage over a curvilinear renderable grid and keeps that grid, the
 * extent, the min/max range and the colour theme in step with the coverage. Setting Coverage moves
 * the PropertyChanged and ValuesChanged subscriptions to the new object and clears the cached
 * grid. The handlers later clear caches or flag that the theme and range must be recomputed. At
 * render time OnRender refreshes a flagged theme, then OnRenderCore passes the current values,
 * filtered by the selected time, to the subclass's Renderer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using DelftTools.Functions;
using DelftTools.Functions.Filters;
using DelftTools.Units;
using DelftTools.Utils;
using DelftTools.Utils.Editing;
using DelftTools.Utils.Reflection;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Geometries;
using SharpMap.Api;
using SharpMap.Editors;
using SharpMap.Rendering;
using SharpMap.Rendering.Thematics;
using SharpMap.Styles;

namespace SharpMap.Layers
{
    /// <summary>
    /// Layer for rendering a 2D <see cref="ICoverage"/>
    /// </summary>
    public abstract class CurvilinearCoverageBaseLayer : GridBaseLayer, ICoverageLayer
    {
        /// <summary>
        /// Set when the coverage or its values change; OnRender consumes it and creates or rescales
        /// the theme once.
        /// </summary>
        private bool updateThemeRequired;
        
        /// <summary>
        /// Cached range shared by MinValue, MaxValue and UpdateTheme; valid only while
        /// MinMaxInitialized is true.
        /// </summary>
        private double min;
        private double max;

        protected CurvilinearCoverageBaseLayer()
        {
            MinMaxInitialized = false;
            FeatureEditor = new FeatureEditor();
        }

        protected bool MinMaxInitialized { get; set; }

        /// <summary>
        /// Built lazily by GetRenderableGrid and cleared whenever the coverage, its coordinate
        /// system or its editing state changes.
        /// </summary>
        private SharpMap.Rendering.IRenderableGrid curvilinearRenderableGrid;

        private ICoverage coverage;

        protected abstract IGridCoverageRenderer Renderer { get; }

        /// <summary>
        /// Gets or sets the coverage
        /// </summary>
        public ICoverage Coverage
        {
            get { return coverage; }
            set
            {
                if (coverage != null)
                {
                    // Unsubscribing from the old coverage stops its events from clearing this
                    // layer's caches after it is replaced.
                    coverage.PropertyChanged -= CurvilinearCoverageBaseLayer_PropertyChanged;
                    coverage.ValuesChanged -= CoverageOnValuesChanged;
                }
                coverage = value;
                // The cached renderable grid and its quad tree belong to the old coverage;
                // clearing them forces GetRenderableGrid to rebuild them for the new one.
                curvilinearRenderableGrid = null;
                GridSimplifier = null;

                if (coverage != null) 
                {
                    // The extent is cleared so it is recomputed from the new coverage.
                    envelope = null;
                        
                    coverage.PropertyChanged += CurvilinearCoverageBaseLayer_PropertyChanged;
                    coverage.ValuesChanged += CoverageOnValuesChanged;

                    updateThemeRequired = true;
                    MinMaxInitialized = false;

                    if (coverage.Components.Count > 0)
                    {
                        // The first component's no-data value becomes MissingValue; a null no-data
                        // value maps to NaN.
                        MissingValue = coverage.Components[0].NoDataValue == null ? double.NaN : Convert.ToDouble(coverage.Components[0].NoDataValue);
                    }

                }
            }
        }

        public override GeoAPI.Extensions.CoordinateSystems.ICoordinateSystem CoordinateSystem
        {
            get
            {
                return Coverage != null ? Coverage.CoordinateSystem : null;
            }
        }

        /// <summary>
        /// Taken from a lambda in the static constructor, so the string follows the interface
        /// member instead of being a literal.
        /// </summary>
        private static readonly string CoordinateSystemPropertyName;

        static CurvilinearCoverageBaseLayer()
        {
            Expression<Func<IDiscreteGridPointCoverage, object>> expr = g => g.CoordinateSystem;
            CoordinateSystemPropertyName = TypeUtils.GetMemberName(expr);
        }

        private void CurvilinearCoverageBaseLayer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes made while the coverage is in edit mode are ignored; the IsEditing
            // notification that arrives once editing has ended passes this check and clears the
            // caches once.
            if (((IEditableObject)coverage).IsEditing)
                return;

            if (e.PropertyName == "IsEditing" || e.PropertyName == CoordinateSystemPropertyName)
            {
                curvilinearRenderableGrid = null;
                GridSimplifier = null;
                envelope = null;
            }
        }

        private void CoverageOnValuesChanged(object sender, FunctionValuesChangingEventArgs functionValuesChangingEventArgs)
        {
            // A values change leaves the grid geometry alone and only invalidates the range and
            // theme, so the cached grid is kept.
            updateThemeRequired = true;
            MinMaxInitialized = false;
            RenderRequired = true;
        }

        public override void Dispose(bool disposeDataSource)
        {
            if (coverage != null)
            {
                // Handlers are detached so the coverage no longer refers to the disposed layer.
                coverage.PropertyChanged -= CurvilinearCoverageBaseLayer_PropertyChanged;
                coverage.ValuesChanged -= CoverageOnValuesChanged;
            }
            base.Dispose(disposeDataSource);
        }

        protected override SharpMap.Rendering.IRenderableGrid GetRenderableGrid()
        {
            // Only CurvilinearVertexCoverageLayer asks for values at vertices; other subclasses
            // get cell-based grids. A null coverage yields null, which is not cached, so the grid
            // is retried on the next call.
            return curvilinearRenderableGrid ?? (curvilinearRenderableGrid = CreateRenderableGrid(coverage, this is CurvilinearVertexCoverageLayer));
        }

        /// <summary>
        /// Create a RenderableGrid for a regular/curvilinear grid; with valuesAtVertices a regular
        /// grid's points are its X and Y, else the corners of its cells.
        /// </summary>
        /// <param name="coverage"></param>
        /// <returns></returns>
        private static IRenderableGrid CreateRenderableGrid(ICoverage coverage, bool valuesAtVertices)
        {
            if (coverage == null) return null;
            // Only discrete grid point coverages and regular grid coverages are accepted; any
            // other coverage type throws.
            if (coverage is IDiscreteGridPointCoverage || coverage is IRegularGridCoverage)
                return CurvilinearRenderableGrid.Create(coverage, valuesAtVertices);
            throw new System.ArgumentException("Curvilinear grid coverage of type " + coverage.GetType() + " is not supported");
        }

        protected override void OnRenderCore(Graphics g, ITheme themeToRender)
        {
            RenderValues(Renderer, themeToRender, GetValuesToRender());
        }

        public override void OnRender(Graphics g, IMap map)
        {
            if (updateThemeRequired)
            {
                // The flag is cleared before UpdateTheme, so each change causes one update attempt
                // even when UpdateTheme returns early.
                updateThemeRequired = false;
                UpdateTheme();
            }

            base.OnRender(g, map);
        }

        /// <summary>
        /// Gets the minimum value in the coverage
        /// </summary>
        public IComparable MinValue
        {
            get
            {
                // Min and max are computed once and cached until the coverage or its values
                // change.
                if (!MinMaxInitialized)
                {
                    // Both out parameters fill the shared fields, so MaxValue afterwards reads the
                    // same cached pair.
                    GetMinMax(out min, out max);
                    MinMaxInitialized = true;
                }
                return min;
            }
        }

        /// <summary>
        /// Gets the maximum value in the coverage
        /// </summary>
        public IComparable MaxValue
        {
            get
            {
                if (!MinMaxInitialized)
                {
                    GetMinMax(out min, out max);
                    MinMaxInitialized = true;
                }
                return max;
            }
        }

        /// <summary>
        /// Reads the range from the first component only; a component with no values reports 0 to
        /// 0. Subclasses can override this to supply another range.
        /// </summary>
        protected virtual void GetMinMax(out double pMin, out double pMax)
        {
            var outputComponent = Coverage.Components[0];
            if (outputComponent.Values.Count > 0)
            {
                pMin = Convert.ToDouble(outputComponent.MinValue);
                pMax = Convert.ToDouble(outputComponent.MaxValue);
            }
            else
            {
                pMin = 0.0;
                pMax = 0.0;
            }
        }

        private void UpdateTheme()
        {
            if (Theme == null)
            {
                // With no values there is no range, so no theme is created until a later values
                // change flags another update.
                if ((Coverage).GetValues().Count == 0)
                    return;

                AutoUpdateThemeOnDataSourceChanged = true;

                GetMinMax(out min, out max);
                MinMaxInitialized = true;

                if (double.IsNaN(min) || double.IsNaN(max))
                {
                    return;
                }
                var vectorStyle = new SharpMap.Styles.VectorStyle {GeometryType = typeof(IPoint)};
                // A rainbow gradient on the "value" attribute spans the coverage range, with min
                // and max narrowed to float.
                Theme = ThemeFactory.CreateGradientTheme("value", vectorStyle, ColorBlend.Rainbow5, (float)min, (float)max, 1, 1, false, true,
                    12);

            }
            else
            {
                // An existing gradient theme is rescaled to the new range; themes of any other
                // kind are left unchanged.
                if (Theme is GradientTheme)
                {
                    var gradientTheme = Theme as GradientTheme;
                    if (gradientTheme == null) return;

                    GetMinMax(out min, out max);

                    MinMaxInitialized = true;

                    if (double.IsNaN(min) || double.IsNaN(max))
                    {
                        return;
                    }

                    gradientTheme.ScaleTo(min, max);
                }
            }
        }

        public virtual DateTime? TimeSelectionStart { get; protected set; }
        public virtual DateTime? TimeSelectionEnd { get; protected set; }
        public virtual TimeNavigatableLabelFormatProvider CustomDateTimeFormatProvider { get { return null; } }

        /// <summary>
        /// Subscribers to CurrentTimeSelectionChanged run before the layer is flagged for
        /// rendering.
        /// </summary>
        public virtual void SetCurrentTimeSelection(DateTime? start, DateTime? end)
        {
            TimeSelectionStart = start;
            TimeSelectionEnd = end;

            if (CurrentTimeSelectionChanged != null)
            {
                CurrentTimeSelectionChanged();
            }

            RenderRequired = true;
        }

        public virtual event Action CurrentTimeSelectionChanged;
        public virtual IEnumerable<DateTime> Times
        {
            get
            {
                if (Coverage != null && Coverage.Time != null)
                    return Coverage.Time.Values;
                // A coverage without a time dimension reports no times.
                return new DateTime[0];
            }
        }

        public virtual event Action TimesChanged;
        
        public virtual TimeSelectionMode SelectionMode { get { return TimeSelectionMode.Continuous; } }
        public virtual SnappingMode SnappingMode { get { return SnappingMode.SnapToCurrentData; } }

        private IEnumerable<double> GetCurrentValues(int componentId = 0)
        {
            IMultiDimensionalArray values;
            // A time-independent coverage returns every value of the component.
            if (!Coverage.IsTimeDependent)
            {
                values = Coverage.Components[componentId].GetValues();
            }
            else
            {
                // With no selection the first time step is shown; an empty time axis gives the
                // default DateTime as the filter value.
                var time = TimeSelectionStart ?? Coverage.Time.Values.FirstOrDefault();
                values = Coverage.Components[componentId].GetValues(new VariableValueFilter<DateTime>(Coverage.Time, time));
            }

            if (Coverage.Components[componentId].ValueType != typeof(double))
            {
                // Non-double values are converted one by one; entries that are not IConvertible
                // are dropped by OfType, which can shorten the sequence.
                return values.OfType<IConvertible>().Select(Convert.ToDouble);
            }

            return values.Cast<double>();
        }

        protected virtual IList<double> GetValuesToRender()
        {
            var components = GetCurrentValues();

            var segments = new List<double>();

            var curvilinearRenderableGrid = (GetRenderableGrid() as CurvilinearRenderableGrid);
            var vertexIndices = curvilinearRenderableGrid.VertexIndices;
            // When the last vertex index equals the index count minus one, the values are passed
            // through unchanged.
            var hasTerminators = vertexIndices.Last() == vertexIndices.Count-1;

            //hack decode hidden terminators
            if (hasTerminators)
            {
                return components.ToList();
            }
                
            var valueEnumerator = components.GetEnumerator();

            var index = 0;

            // Otherwise each vertex index picks the value at that position by advancing one shared
            // enumerator; e.g. indices 0, 2, 3 take values 0, 2 and 3. The enumerator only moves
            // forward, so an index lower than one already passed repeats the current value.
            foreach (var x in vertexIndices)
            {
                for (; index <= x; index++)
                    valueEnumerator.MoveNext();

                segments.Add(valueEnumerator.Current);
            }

            return segments;
        }
    }
}
