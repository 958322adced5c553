/*
 * Holds an unstructured-grid coverage and serves its grid and component values to the subclasses
 * that draw them. Setting Coverage clears the cached envelope and grid simplifier and flags a
 * render. Before each render, UpdateCurrentTheme builds a theme only when none is set, using the
 * geometry type the subclass reports; a theme that is already there is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GeoAPI.Extensions.Coverages;
using NetTopologySuite.Extensions.Coverages;
using NetTopologySuite.Extensions.Grids;
using SharpMap.Rendering.Thematics;
using SharpMap.Styles;

namespace SharpMap.Layers
{
    /// <summary>
    /// Base of the layers that draw the values of an unstructured-grid coverage; the theme is a
    /// gradient over the values' range, made when the layer has none.
    /// </summary>
    public abstract class UnstructuredGridCoverageBaseLayer : UnstructuredBaseLayer, ICoverageLayer
    {
        private UnstructuredGridCoverage coverage;

        public virtual ICoverage Coverage
        {
            get { return coverage; }
            set
            {
                // Any other coverage type fails the cast with InvalidCastException, while null is
                // accepted and empties the layer.
                coverage = (UnstructuredGridCoverage)value;
                envelope = null;
                GridSimplifier = null;
                RenderRequired = true;
            }
        }

        public IComparable MinValue
        {
            // Requires a coverage and reads component 0 only, so the default theme's range comes
            // from the first component.
            get { return (IComparable)coverage.Components[0].MinValue; }
        }

        public IComparable MaxValue
        {
            get { return (IComparable)coverage.Components[0].MaxValue; }
        }

        protected override UnstructuredGrid GetGrid()
        {
            return coverage == null ? null : coverage.Grid;
        }

        protected abstract Type GetGeometryType();

        /// <summary>The values of the component; none without a coverage.</summary>
        protected IList<double> GetCurrentValues(int componentIndex)
        {
            // Cast<double> needs the values to be boxed doubles, and each call builds a new list.
            return coverage == null ? new List<double>() : coverage.Components[componentIndex].Values.Cast<double>().ToList();
        }

        protected override void UpdateCurrentTheme()
        {
            if (Theme == null && coverage != null && MinValue != null)
            {
                // A gradient from the minimum to the maximum of component 0, converted to float.
                Theme = ThemeFactory.CreateGradientTheme("value", new VectorStyle { GeometryType = GetGeometryType() }, ColorBlend.Rainbow5,
                    Convert.ToSingle(MinValue), Convert.ToSingle(MaxValue), 1, 1, false, true, 12);
            }
        }
    }
}
