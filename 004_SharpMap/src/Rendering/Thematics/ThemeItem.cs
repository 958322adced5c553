/*
 * Holds a theme item's label and style, and derives a bitmap symbol from the style. Each property
 * write is packed into interception arguments and handed to an EntityAttribute aspect instance,
 * which reaches the backing field through a private singleton LocationBinding. Every notification
 * event and flag is forwarded to that same aspect. The aspect is created in the constructor and
 * recreated on each memberwise clone, so it exists before any setter or event subscription runs.
 * Derived classes supply cloning, ordering and the range text.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using DelftTools.Utils;
using DelftTools.Utils.Aop;
using DelftTools.Utils.Collections;
using log4net;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using SharpMap.Api;
using SharpMap.Styles;

namespace SharpMap.Rendering.Thematics
{
    /// <summary>
    /// Derived items implement Clone, CompareTo and Range, and can call MemberwiseClone to get a
    /// copy with its own aspect.
    /// </summary>
    public abstract class ThemeItem : IThemeItem, IComparable, ICloneable, INotifyCollectionChange, INotifyPropertyChange
    {
        /// <summary>
        /// Written only through LabelBinding when the Label setter passes through the aspect; the
        /// Label getter reads it directly.
        /// </summary>
        protected string label;

        /// <summary>
        /// Innermost storage of the style, reached only by StyleFieldBinding; both Style and the
        /// protected style property end up here.
        /// </summary>
        private IStyle styleField;
        
        /// <summary>
        /// The aspect is built before anything else because every event accessor and setter below
        /// dereferences entityAspect and would throw if it were null.
        /// </summary>
        [DebuggerNonUserCode]
        protected ThemeItem()
        {
            InitializeEntityAspect();
        }
        #region IExtensible Members

        /// <summary>
        /// These protected hooks pass events on to the aspect, which holds the subscribers; an
        /// override that skips the base call stops the forwarding.
        /// </summary>
        [DebuggerNonUserCode]
        protected virtual void OnCollectionChanged(object sender, NotifyCollectionChangingEventArgs e)
        {
            entityAspect.OnCollectionChanged(sender, e);
        }

        [DebuggerNonUserCode]
        protected virtual void OnCollectionChanging(object sender, NotifyCollectionChangingEventArgs e)
        {
            entityAspect.OnCollectionChanging(sender, e);
        }

        /// <summary>
        /// Installed as the aspect's OnEntityEventMethod during initialization, so entity events
        /// from the aspect come back through this virtual method before returning to it.
        /// </summary>
        [DebuggerNonUserCode]
        protected virtual void OnEntityEvent(object sender, EventArgs e, EntityAttribute.EntityEventType entityEventType)
        {
            entityAspect.OnEntityEvent(sender, e, entityEventType);
        }

        [DebuggerNonUserCode]
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            entityAspect.OnPropertyChanged(sender, e);
        }

        [DebuggerNonUserCode]
        protected virtual void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            entityAspect.OnPropertyChanging(sender, e);
        }

        /// <summary>
        /// Handlers are attached to the current entityAspect instance, not to this object.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            add { entityAspect.PropertyChanged += value; }
            remove { entityAspect.PropertyChanged -= value; }
        }

        public virtual event NotifyCollectionChangingEventHandler CollectionChanging
        {
            add { entityAspect.CollectionChanging += value; }
            remove { entityAspect.CollectionChanging -= value; }
        }

        public virtual event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { entityAspect.CollectionChanged += value; }
            remove { entityAspect.CollectionChanged -= value; }
        }

        public virtual event PropertyChangingEventHandler PropertyChanging
        {
            add { entityAspect.PropertyChanging += value; }
            remove { entityAspect.PropertyChanging -= value; }
        }

        #endregion

        #region INotify Members

        /// <summary>
        /// These explicit interface members forward the same way, so a caller using the interface
        /// type reaches the same aspect state as one using the public events.
        /// </summary>
        bool INotifyCollectionChange.SkipChildItemEventBubbling
        {
            get { return ((INotifyCollectionChange)entityAspect).SkipChildItemEventBubbling; }
            set { ((INotifyCollectionChange)entityAspect).SkipChildItemEventBubbling = value; }
        }

        event NotifyCollectionChangingEventHandler INotifyCollectionChanging.CollectionChanging
        {
            add { ((INotifyCollectionChanging)entityAspect).CollectionChanging += value; }
            remove { ((INotifyCollectionChanging)entityAspect).CollectionChanging -= value; }
        }

        event NotifyCollectionChangedEventHandler INotifyCollectionChanged.CollectionChanged
        {
            add { ((INotifyCollectionChanged)entityAspect).CollectionChanged += value; }
            remove { ((INotifyCollectionChanged)entityAspect).CollectionChanged -= value; }
        }

        bool INotifyPropertyChange.HasParent
        {
            get { return ((INotifyPropertyChange)entityAspect).HasParent; }
            set { ((INotifyPropertyChange)entityAspect).HasParent = value; }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { ((INotifyPropertyChanged)entityAspect).PropertyChanged += value; }
            remove { ((INotifyPropertyChanged)entityAspect).PropertyChanged -= value; }
        }

        event PropertyChangingEventHandler INotifyPropertyChanging.PropertyChanging
        {
            add { ((INotifyPropertyChanging)entityAspect).PropertyChanging += value; }
            remove { ((INotifyPropertyChanging)entityAspect).PropertyChanging -= value; }
        }

        #endregion

        #region IThemeItem Members

        /// <summary>
        /// The getter reads the field directly. The setter only builds interception arguments
        /// (target, no index arguments, binding, new value, property name) and leaves writing label
        /// and raising notifications to the aspect.
        /// </summary>
        [DebuggerNonUserCode]
        public virtual string Label
        {
            get { return label; }
            set
            {
                var args = new LocationInterceptionArgsImpl<string>(this, Arguments.Empty);
                args.TypedBinding = LabelBinding.singleton;
                args.TypedValue = value;
                args.LocationName = "Label";
                entityAspect.OnPropertySet(args);
            }
        }

        /// <summary>
        /// Symbol has no storage of its own; the getter derives it from the current style on each
        /// call. A VectorStyle whose GeometryType is IPoint or IMultiPoint yields its Symbol, one
        /// for polygons yields its LegendSymbol, and a null or non-vector style yields null.
        /// </summary>
        [DebuggerNonUserCode]
        public virtual Bitmap Symbol
            {
                get
                {
                    // The is-test is false for null, so an item without a style returns null here
                    // instead of throwing.
                    if(style is VectorStyle )
                    {
                        VectorStyle vectorStyle = (VectorStyle)style;
                        if (vectorStyle.GeometryType == typeof(IPoint) ||
                            vectorStyle.GeometryType == typeof(IMultiPoint))
                            return vectorStyle.Symbol;
                        return vectorStyle.LegendSymbol; 
                    }
                    return null;
                }
                set
                {
                    var args = new LocationInterceptionArgsImpl<Bitmap>(this, Arguments.Empty);
                    args.TypedBinding = SymbolBinding.singleton;
                    args.TypedValue = value;
                    args.LocationName = "Symbol";
                    entityAspect.OnPropertySet(args);
                }
            }

        /// <summary>
        /// Setting Style passes through the aspect twice. StyleBinding writes the protected style
        /// property, whose setter sends a second, field-level interception that StyleFieldBinding
        /// finally writes into styleField.
        /// </summary>
        [DebuggerNonUserCode]
        public virtual IStyle Style
        {
            get { return style; }
            set
            {
                var args = new LocationInterceptionArgsImpl<IStyle>(this, Arguments.Empty);
                args.TypedBinding = StyleBinding.singleton;
                args.TypedValue = value;
                args.LocationName = "Style";
                entityAspect.OnPropertySet(args);
            }
        }

        #endregion

        #region HACK

        /// <summary>
        /// Field-level access for derived classes; unlike Label and Style, it sets no LocationName
        /// and calls OnFieldSet rather than OnPropertySet.
        /// </summary>
        protected IStyle style
        {
            [DebuggerNonUserCode]
            get { return styleField; }
            [DebuggerNonUserCode]
            set
            {
                var args = new LocationInterceptionArgsImpl<IStyle>(this, Arguments.Empty);
                args.TypedBinding = StyleFieldBinding.singleton;
                args.TypedValue = value;
                entityAspect.OnFieldSet(args);
            }
        }

        #endregion

        #region ICloneable and IComparable Members

        /// <summary>
        /// Implementations can build on MemberwiseClone below, so the copy gets its own aspect
        /// instead of sharing this one.
        /// </summary>
        [DebuggerNonUserCode]
        public abstract object Clone();

        [DebuggerNonUserCode]
        public abstract int CompareTo(object obj);

        [DebuggerNonUserCode]
        public abstract string Range { get; }

        #endregion

        /// <summary>
        /// Creates a per-instance aspect from the shared aspect held by PostSharp, binds it to this
        /// object through AdviceArgs, then runs its runtime initialization.
        /// </summary>
        private void InitializeEntityAspect()
        {
            entityAspect = (EntityAttribute) ((InstanceLevelAspect) PostSharp.ImplementationDetails_67d773f1.AspectHolder24.EntityAspect24).CreateInstance ( new AdviceArgs ( this ) );
            // Routes the aspect's entity events to the virtual OnEntityEvent, so derived overrides
            // receive them.
            entityAspect.OnEntityEventMethod = OnEntityEvent;
            entityAspect.RuntimeInitializeInstance ();
        }

        /// <summary>
        /// Replaces entityAspect with a newly created instance; handlers that were attached to the
        /// previous instance stay with it.
        /// </summary>
        [DebuggerNonUserCode]
        protected virtual void InitializeAspects ( ) {
            InitializeEntityAspect();
        }
        
        /// <summary>
        /// A shallow copy also copies the entityAspect reference, so without the next two steps the
        /// clone and the original would share one aspect and its subscribers. The clone gets a new
        /// aspect, and OnCloned is then given the source's aspect.
        /// </summary>
        [DebuggerNonUserCode]
        protected virtual object MemberwiseClone ( ) {
            var clone = (ThemeItem)base.MemberwiseClone ( );
            clone.InitializeEntityAspect ( );
            clone.entityAspect.OnCloned ( entityAspect );
            return clone;
        }

        #region Fields

        /// <summary>
        /// Kept out of binary serialization; deserialization of that kind skips the constructor, so
        /// the item has no aspect until InitializeAspects is called.
        /// </summary>
        [NonSerialized]
        private EntityAttribute entityAspect;

        /// <summary>
        /// Each binding is a stateless singleton that casts the instance to ThemeItem and reads or
        /// writes one member, giving the aspect access to private storage.
        /// </summary>
        private sealed class LabelBinding : LocationBinding<string>
        {
            [DebuggerNonUserCode]
            private LabelBinding() { }

            public static readonly LabelBinding singleton = new LabelBinding();

            public override void SetValue(ref object instance, Arguments index, string value, object aspectArgs)
            {
                ((ThemeItem) instance).label = value;
            }

            public override string GetValue(ref object instance, Arguments index, object aspectArgs)
            {
                return ((ThemeItem) instance).label;
            }
        }

        /// <summary>
        /// GetValue returns the computed Symbol, because no field sits behind this property.
        /// </summary>
        private sealed class SymbolBinding : LocationBinding<Bitmap>
        {
            [DebuggerNonUserCode]
            private SymbolBinding() { }

            public static readonly SymbolBinding singleton = new SymbolBinding();

            public override void SetValue(ref object instance, Arguments index, Bitmap value, object aspectArgs)
            {
            }

            public override Bitmap GetValue(ref object instance, Arguments index, object aspectArgs)
            {
                return ((ThemeItem) instance).Symbol;
            }
        }

        /// <summary>
        /// Targets the protected style property rather than styleField, so writes pass through the
        /// second interception described at Style.
        /// </summary>
        private sealed class StyleBinding : LocationBinding<IStyle>
        {
            [DebuggerNonUserCode]
            private StyleBinding() { }

            public static readonly StyleBinding singleton = new StyleBinding();

            public override IStyle GetValue(ref object instance, Arguments index, object aspectArgs)
            {
                return ((ThemeItem) instance).style;
            }

            public override void SetValue(ref object instance, Arguments index, IStyle value, object aspectArgs)
            {
                ((ThemeItem) instance).style = value;
            }
        }

        /// <summary>
        /// The final step of the Style chain, which writes styleField directly with no further
        /// interception.
        /// </summary>
        private sealed class StyleFieldBinding : LocationBinding<IStyle>
        {
            [DebuggerNonUserCode]
            private StyleFieldBinding() { }

            public static readonly StyleFieldBinding singleton = new StyleFieldBinding();

            public override IStyle GetValue(ref object instance, Arguments index, object aspectArgs)
            {
                return ((ThemeItem) instance).styleField;
            }

            public override void SetValue(ref object instance, Arguments index, IStyle value, object aspectArgs)
            {
                ((ThemeItem) instance).styleField = value;
            }
        }
        #endregion
    }
}
