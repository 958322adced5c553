// Stand-in for the maker's utility library DelftTools.Utils: small helpers for collections, member
// names, images and resource-based attributes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Reflection;
using System.Resources;

namespace DelftTools.Utils
{
    public class ResourcesDisplayNameAttribute : DisplayNameAttribute
    {
        public ResourcesDisplayNameAttribute(Type resourceType, string resourceName)
            : base(ResourceText.Get(resourceType, resourceName))
        {
        }
    }

    public class ResourcesDescriptionAttribute : DescriptionAttribute
    {
        public ResourcesDescriptionAttribute(Type resourceType, string resourceName)
            : base(ResourceText.Get(resourceType, resourceName))
        {
        }
    }

    /// <summary>How a time is selected: a point on a continuous axis, by default.</summary>
    public enum TimeSelectionMode
    {
        Continuous
    }

    /// <summary>What a selected time snaps to.</summary>
    public enum SnappingMode
    {
        SnapToCurrentData
    }

    /// <summary>Formats the times of a time navigator; null gives the default format.</summary>
    public class TimeNavigatableLabelFormatProvider
    {
    }

    public class ResourcesCategoryAttribute : CategoryAttribute
    {
        public ResourcesCategoryAttribute(Type resourceType, string resourceName)
            : base(ResourceText.Get(resourceType, resourceName))
        {
        }
    }

    internal static class ResourceText
    {
        /// <summary>The text of a key of a generated resources class.</summary>
        public static string Get(Type resourceType, string resourceName)
        {
            var property = resourceType.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return ((ResourceManager)property.GetValue(null)).GetString(resourceName);
        }
    }
}

namespace DelftTools.Utils.ComponentModel
{
    /// <summary>Marks a property the property grid shows.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyGridAttribute : Attribute
    {
    }
}

namespace DelftTools.Utils.Collections
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }
    }
}

namespace DelftTools.Utils.Collections.Extensions
{
    public static class ListExtensions
    {
        public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                list.Add(item);
            }
        }
    }
}

namespace DelftTools.Utils.Reflection
{
    public static class TypeUtils
    {
        /// <summary>The name of the member in e.g. f => f.Name, also when the value is boxed.</summary>
        public static string GetMemberName<T>(Expression<Func<T, object>> expression)
        {
            var body = expression.Body as UnaryExpression;
            return ((MemberExpression)(body != null ? body.Operand : expression.Body)).Member.Name;
        }

        /// <summary>The name of the member in e.g. () => data.Dirty.</summary>
        public static string GetMemberName<T>(Expression<Func<T>> expression)
        {
            return ((MemberExpression)expression.Body).Member.Name;
        }
    }
}

namespace DelftTools.Utils.Drawing
{
    public static class ImageExtensions
    {
        /// <summary>A copy of the image with the overlay drawn into the given rectangle.</summary>
        public static Image AddOverlayImage(this Image image, Image overlay, int x, int y, int width, int height)
        {
            var result = new Bitmap(image);
            using (var graphics = Graphics.FromImage(result))
            {
                graphics.DrawImage(overlay, x, y, width, height);
            }
            return result;
        }
    }
}

namespace DelftTools.Utils
{
    public static class CultureUtils
    {
        /// <summary>Switches the thread to the invariant culture until the result is disposed.</summary>
        public static IDisposable SwitchToInvariantCulture()
        {
            return new CultureSwitch(System.Globalization.CultureInfo.InvariantCulture);
        }

        private class CultureSwitch : IDisposable
        {
            private readonly System.Globalization.CultureInfo previous = System.Threading.Thread.CurrentThread.CurrentCulture;

            public CultureSwitch(System.Globalization.CultureInfo culture)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }

            public void Dispose()
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = previous;
            }
        }
    }
}
