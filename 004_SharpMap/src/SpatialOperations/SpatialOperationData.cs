/*
 * Holds one named input or output of a spatial operation, which either owns a feature provider
 * itself or, once linked to a Source, reads its provider and feature type from that source. It
 * listens to the source's PropertyChanged so that when the source turns dirty this data turns
 * dirty too, and the same happens down a chain of linked data. Assigning a provider marks the data
 * clean again.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;
using DelftTools.Utils.Aop;
using DelftTools.Utils.Collections;
using DelftTools.Utils.Data;
using DelftTools.Utils.Reflection;
using SharpMap.Api;
using SharpMap.Api.SpatialOperations;
using SharpMap.Data.Providers;

namespace SharpMap.SpatialOperations
{
    /// <summary>
    /// Defines a data (input or output) for <see cref="ISpatialOperation"/>s.
    /// </summary>
    [Entity]
    public class SpatialOperationData : Unique<Int64>, ISpatialOperationData
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Private fields

        private string name;

        private IFeatureProvider data;
        private ISpatialOperationData source;
        private Type featureType;
        private ISpatialOperation operation;

        private bool dirty;

        #endregion

        #region ISpatialOperationData Members
        
        public virtual string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public virtual Type FeatureType
        {
            get
            {
                // An explicitly set type takes precedence; otherwise the linked source's type is
                // used, and null is returned when neither exists.
                return featureType ?? (Source != null
                                          ? Source.FeatureType
                                          : null);
            }
            set
            {
                featureType = value;
            }
        }
        
        public virtual Boolean Dirty
        {
            get
            {
                return dirty;
            }
            protected set
            {
                dirty = value;
                OnPropertyChanged(nameof(Dirty));
            }
        }

        virtual public IFeatureProvider Provider
        {
            get
            {
                // When linked, the locally stored provider is ignored and the call passes to the
                // source, so a chain of linked data resolves to the provider of its first unlinked
                // member.
                return Source == null
                    ? data
                    : Source.Provider;
            }
            set
            {
                // A linked instance would never return the assigned value, so the assignment is
                // refused instead.
                if(Source != null)
                {

                    throw new InvalidOperationException("can't set output of connected SpatialOperationData");
                }

                data = value;
                // A fresh provider counts as clean, so Dirty is reset and its change notification
                // is raised before the one for Provider.
                Dirty = false;
                OnPropertyChanged(nameof(Provider));
            }
        }
        
        public virtual ISpatialOperationData Source
        {
            get
            {
                return source;
            }
            set
            {
                // Unsubscribing from the previous source first keeps a replaced source from still
                // marking this instance dirty; assigning null unlinks it.
                if (source != null) source.PropertyChanged -= Source_PropertyChanged;
                source = value;
                if (source != null) source.PropertyChanged += Source_PropertyChanged;
                OnPropertyChanged(nameof(Source));
            }
        }

        void Source_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a source turning dirty is passed on; a source becoming clean leaves this
            // instance's flag unchanged.
            if(e.PropertyName == TypeUtils.GetMemberName(() => Source.Dirty)
                && Source.Dirty)
            {
                SetDirty();
            }
        }

        [Aggregation]
        public virtual ISpatialOperation Operation
        {
            get
            {
                return operation;
            }
            set
            {
                operation = value;
            }
        }

        #endregion

        #region Constructors

        public SpatialOperationData()
        {
        }

        public SpatialOperationData(ISpatialOperation parent)
        {
            // The parent operation is stored without raising a change notification.
            operation = parent;
        }

        #endregion 

        #region Dependant properties

        public virtual void SetDirty()
        {
            // Returning early keeps an already dirty instance from raising Dirty notifications
            // again, which would otherwise repeat through every linked listener.
            if(Dirty) return;

            Dirty = true;
        }

        #endregion 
    }
}
