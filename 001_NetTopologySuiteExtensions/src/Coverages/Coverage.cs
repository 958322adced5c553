using System;
using DelftTools.Functions;
using DelftTools.Functions.Generic;
using DelftTools.Utils.Editing;
using GeoAPI.Extensions.CoordinateSystems;
using GeoAPI.Extensions.Coverages;
using GeoAPI.Extensions.Feature;
using GeoAPI.Geometries;

namespace NetTopologySuite.Extensions.Coverages
{
    /// <summary>
    /// Base of the coverages: a function of space whose values are those of its first component
    /// (NaN where not set; -999 is its no-data value); a coverage here does not depend on time.
    /// </summary>
    public abstract class Coverage : Function, ICoverage, IComplexFeature, IEditableObject
    {
        /// <summary>A coverage here is changed at once, never in an edit of several steps.</summary>
        public bool IsEditing
        {
            get { return false; }
        }

        protected Coverage()
        {
            Components.Add(new Variable<double>("value") { NoDataValue = -999.0 });
        }

        public ICoordinateSystem CoordinateSystem { get; set; }

        public long Id { get; set; }

        public IFeatureAttributeCollection Attributes { get; set; }

        /// <summary>The extent of the coverage.</summary>
        public virtual IGeometry Geometry
        {
            get { return NetTopologySuite.Geometries.GeometryFactory.Default.ToGeometry(Extent); }
            set { }
        }

        protected abstract Envelope Extent { get; }

        public bool IsTimeDependent
        {
            get { return false; }
        }

        public IVariable<DateTime> Time
        {
            get { return null; }
        }

        public ICoverage FilterTime(DateTime time)
        {
            return this;
        }

        public abstract object Clone();

        /// <summary>Copies name, coordinate system, no-data value and values into a new coverage of the same shape.</summary>
        protected T CopyTo<T>(T clone) where T : Coverage
        {
            clone.Name = Name;
            clone.CoordinateSystem = CoordinateSystem;
            clone.Components[0].NoDataValue = Components[0].NoDataValue;
            clone.SetValues(GetValues<double>());
            return clone;
        }

        /// <summary>A value array of the given shape, all NaN.</summary>
        protected void Shape(params int[] shape)
        {
            ((IVariable<double>)Components[0]).Values = new MultiDimensionalArray<double>(double.NaN, shape);
        }
    }
}
