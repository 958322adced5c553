/*
 * Pairs one feature with one data value and keeps a display name derived from both. Setting
 * Feature or Data, directly or through the non-generic interface, recomputes Name, so a name
 * assigned by hand lasts only until the next such set.
 */
using DelftTools.Utils;
using DelftTools.Utils.Aop;
using DelftTools.Utils.Collections;
using DelftTools.Utils.Collections.Generic;
using DelftTools.Utils.Data;
using GeoAPI.Extensions.Feature;

namespace NetTopologySuite.Extensions.Features.Generic
{
    [Entity]
    public class FeatureData<TData, TFeature> : 
        Unique<long>,
        GeoAPI.Extensions.Feature.Generic.IFeatureData<TData, TFeature>
        where TFeature : IFeature 
    {
        string name;
        TData data;
        TFeature feature;

        public virtual string Name {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Non-generic access casts the incoming value to TFeature, so a feature of another type
        /// makes the setter throw instead of being stored.
        /// </summary>
        IFeature GeoAPI.Extensions.Feature.IFeatureData.Feature
        {
            get { return Feature; }
            set { Feature = (TFeature) value; }
        }

        object GeoAPI.Extensions.Feature.IFeatureData.Data {
            get { return Data; }
            set { Data = (TData) value; }
        }
        

        [Aggregation]
        public virtual TFeature Feature {
            get { return feature; }
            set 
            {
                // The field is stored before UpdateName runs, so the name reflects the new feature
                // at once.
                feature = value;
                UpdateName();
            } 
        }
        [Aggregation]
        public virtual TData Data {
            get { return data; }
            set 
                {
                    data = value;
                    UpdateName();
                } 
        }

        [EditAction]
        protected virtual void UpdateName()
        {
            string featureName = "";
            if (Feature != null)
            {
                // Nameable objects give their Name; anything else falls back to ToString.
                featureName = Feature is INameable ? ((INameable) Feature).Name : Feature.ToString(); 
            }

            string dataName = "";
            if (Data != null)
            {
                // The data part carries its own separator, so a feature named Pump1 with data 5
                // gives "Pump1 - 5", a null feature gives " - 5", and both null give an empty
                // name.
                dataName = (" - " + (Data is INameable ? ((INameable)Data).Name : Data.ToString()));
            }

            Name = string.Format("{0}{1}", featureName, dataName);
        }
    }
}
