/*
 * Base for named variables, where equality, hashing and ordering all rest on Name alone. Two
 * variables with equal names are equal whatever their unit or description. ToString appends the
 * unit in brackets when one is set, and each subclass supplies IsValid to judge a value.
 */
using System;
using DelftTools.Utils;
using DelftTools.Utils.Aop;
using DelftTools.Utils.Data;
using DelftTools.Utils.Editing;

namespace WFDExplorer.EcologyKnowledgeBase.DecisionTrees.DataObjects
{
    [Entity]
    public abstract class WFDVariable : Unique<long>, IWFDVariable
    {
        public virtual string Name { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public string Unit { get; set; }

        public string Format { get; set; }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (!(obj is IWFDVariable)) return false;
            return Equals((IWFDVariable) obj);
        }

        public bool Equals(IWFDVariable other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Static object.Equals is used, so two null names count as equal.
            return Equals(other.Name, Name);
        }

        /// <summary>
        /// The right operand is object, so a comparison with any type goes through Equals and is
        /// false for non-variables.
        /// </summary>
        public static bool operator ==(WFDVariable left, object right)
        {
            if (ReferenceEquals(null, left) && ReferenceEquals(null, right))
                return true;

            if (ReferenceEquals(null, left))
                return false;

            if (ReferenceEquals(null, right))
                return false;

            return left.Equals(right);
        }

        public static bool operator !=(WFDVariable left, object right)
        {
            return !(left == right);
        }

        public override int GetHashCode()
        {
            // This matches Equals: equal names give equal hashes, and a null name hashes to 0.
            return Name == null ? 0 : Name.GetHashCode();
        }

        public int CompareTo(object obj)
        {
            return CompareTo(obj as IWFDVariable);
        }

        public int CompareTo(IWFDVariable other)
        {
            return Name.CompareTo(other.Name);
        }

        public override string ToString()
        {
            // For example, Name "Depth" with Unit "m" gives "Depth [m]".
            return string.IsNullOrEmpty(Unit) ? Name : string.Format("{0} [{1}]", Name, Unit);
        }

        public abstract bool IsValid(float value);
    }
}
