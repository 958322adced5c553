/*
 * A cloneable style with visibility limits and an enabled switch.
 */
using System;

namespace SharpMap.Api
{
    public interface IStyle : ICloneable
    {
        double MinVisible { get; }

        double MaxVisible { get; }

        bool Enabled { get; }
    }
}
