/*
 * Holds a file name as prefix, key name and suffix, plus the format the key name follows, and
 * ToString renders the three parts joined. KeyNameIds is a dictionary of named key parts that the
 * compositor fills to build KeyName. It is created by the constructor, cannot be replaced from
 * outside and takes no part in equality. Equals, == and !=, GetHashCode and FileNameComparer all
 * compare Prefix, KeyName, Sufix and KeyNameFormat. Both value constructors chain to the
 * parameterless one, so every instance starts Unformated with an empty KeyNameIds.
 */
using System;
using System.Collections.Generic;
using VALVIVEX.Tools.Log.EventReporting.Abstracts;

namespace VALVIVEX.Tools.Log.EventReporting.Model
{
    public sealed class FileName : IEquatable<FileName>
    {
        #region Generated GetHashCode, Equals and Comparer

        private static readonly IEqualityComparer<FileName> FileNameComparerInstance = 
            new FileNameEqualityComparer();

        private sealed class FileNameEqualityComparer : IEqualityComparer<FileName>
        {
            public bool Equals(FileName x, FileName y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                if (x.GetType() != y.GetType()) return false;
                // Mirrors the instance Equals; two names with different KeyNameIds contents but
                // the same four values are equal.
                return string.Equals(x.Prefix, y.Prefix) && string.Equals(x.KeyName, y.KeyName) && string.Equals(x.Sufix, y.Sufix) && x.KeyNameFormat == y.KeyNameFormat;
            }

            public int GetHashCode(FileName obj)
            {
                unchecked
                {
                    var hashCode = (obj.Prefix != null ? obj.Prefix.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ (obj.KeyName != null ? obj.KeyName.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ (obj.Sufix != null ? obj.Sufix.GetHashCode() : 0);
                    // Folds the enum in as its integer value; null strings add 0, and unchecked
                    // lets the 397 multiplications wrap.
                    hashCode = (hashCode * 397) ^ (int) obj.KeyNameFormat;
                    return hashCode;
                }
            }
        }

        public bool Equals(FileName other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;
            return string.Equals(Prefix, other.Prefix) && string.Equals(KeyName, other.KeyName) && string.Equals(Sufix, other.Sufix) && KeyNameFormat == other.KeyNameFormat;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is FileName && Equals((FileName) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (Prefix != null ? Prefix.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (KeyName != null ? KeyName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Sufix != null ? Sufix.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int) KeyNameFormat;
                return hashCode;
            }
        }

        public static bool operator ==(FileName left, FileName right)
        {
            // Static object.Equals returns true for two nulls and false for one null before
            // calling the overridden Equals.
            return Equals(left, right);
        }

        public static bool operator !=(FileName left, FileName right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Comparer for FileName. 
        /// It compares Prefix, KeyName, Sufix and KeyNameFormat.
        /// </summary>
        public static IEqualityComparer<FileName> FileNameComparer
        {
            get { return FileNameComparerInstance; }
        }


        #endregion

        /// <summary>
        /// Backing field for KeyNameFormat; the parameterless constructor sets it to Unformated.
        /// </summary>
        private KeyNameFormatType keyNameFormat;

        public FileName(string prefix, string keyName, string sufix) : this()
        {
            this.Prefix = prefix;
            this.KeyName = keyName;
            this.Sufix = sufix;
        }

        public FileName(string keyName) : this()
        {
            this.KeyName = keyName;
        }

        public FileName()
        {
            this.KeyNameFormat = KeyNameFormatType.Unformated;
            this.KeyNameIds = new Dictionary<string, string>();
        }

        public string Prefix { get; set; }
        public string KeyName { get; set; }
        public string Sufix { get; set; }

        public KeyNameFormatType KeyNameFormat
        {
            get { return keyNameFormat; }
            set
            {
                // Both branches store the value as given, so any enum value, including one outside
                // the named members, is kept unchanged.
                switch (value)
                {
                    case KeyNameFormatType.Unformated:
                        keyNameFormat = KeyNameFormatType.Unformated;
                        break;
                    default:
                        keyNameFormat = value;
                        break;
                }
            }
        }

        /// <summary>
        /// The property cannot be reassigned from outside, but the dictionary itself is mutable;
        /// KeyNameFormatCompositor clears and refills it.
        /// </summary>
        public Dictionary<string, string> KeyNameIds { get; private set; }

        public override string ToString()
        {
            // Missing parts are dropped. For example, Prefix "p_", KeyName null and Sufix "_s"
            // give "p__s"; with all parts missing the result is empty, which Examined.FullFileName
            // treats as no name.
            return
                (string.IsNullOrEmpty(this.Prefix) ? string.Empty : this.Prefix) +
                (string.IsNullOrEmpty(this.KeyName) ? string.Empty : this.KeyName) +
                (string.IsNullOrEmpty(this.Sufix) ? string.Empty : this.Sufix);
        }
    }
}
