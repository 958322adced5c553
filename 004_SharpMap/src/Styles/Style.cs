using System;
using SharpMap.Api;

namespace SharpMap.Styles
{
    /// <summary>
    /// Representation of a map style, this calls is abstract and may not be constructed
    /// </summary>
    [Serializable]
    public abstract class Style : IStyle
    {
        private double _minVisible;
        private double _maxVisible;
        private bool _Enabled;
        private long id;

        /// <summary>
        /// Cloning of a style
        /// </summary>
        public abstract object Clone();
        
        /// <summary>
        /// Initializes the instance.
        /// </summary>
        public Style()
        {
            _minVisible = 0;
            // By default the style is visible from 0 up to double.MaxValue, so it shows at every
            // zoom, and it starts enabled.
            _maxVisible = double.MaxValue;
            _Enabled = true;
        }
        /// <summary>
        /// Initializes the instance and copies properties to this instance.
        /// </summary>
        public Style(IStyle another)
        {
            // Only the visible range and Enabled are copied; Id stays at its default of 0.
            _minVisible = another.MinVisible;
            _maxVisible = another.MaxVisible;
            _Enabled = another.Enabled;
        }
        
        public long Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual double MinVisible
        {
            get { return _minVisible; }
            set { _minVisible = value; }
        }

        public virtual double MaxVisible
        {
            get { return _maxVisible; }
            set { _maxVisible = value; }
        }

        public virtual bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }
    }
}
