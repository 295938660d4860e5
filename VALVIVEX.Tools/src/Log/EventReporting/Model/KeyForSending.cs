/*
 * Identifies what is being sent by machine id, product name and serial number, with value equality
 * over those three strings. Equality is ordinal and handles nulls, so a key built with the
 * two-argument constructor, whose MachineId stays null, equals another key with a null MachineId
 * and the same other fields. The nested comparer gives the same results as the type's own equality
 * and hash code, for use where an IEqualityComparer is expected. The properties are settable, so a
 * key must not change while it sits in a hashed collection.
 */
using System;
using System.Collections.Generic;
using VALVIVEX.Tools.Log.EventReporting.Abstracts;

namespace VALVIVEX.Tools.Log.EventReporting.Model
{
    public class KeyForSending : IKeyForSending, IEquatable<KeyForSending>
    {
        #region Const and Statics
        
        private static readonly IEqualityComparer<KeyForSending> MachineIdProductNameSerialNoComparerInstance = new MachineIdProductNameSerialNoEqualityComparer();

        private sealed class MachineIdProductNameSerialNoEqualityComparer : IEqualityComparer<KeyForSending>
        {
            public bool Equals(KeyForSending x, KeyForSending y)
            {
                if (ReferenceEquals(x, y))
                    return true;

                if (ReferenceEquals(x, null))
                    return false;

                if (ReferenceEquals(y, null))
                    return false;

                // The exact runtime types must match, so an instance of a derived class never
                // equals a base instance here.
                if (x.GetType() != y.GetType())
                    return false;

                return string.Equals(x.MachineId, y.MachineId) && string.Equals(x.ProductName, y.ProductName) && string.Equals(x.SerialNo, y.SerialNo);
            }

            public int GetHashCode(KeyForSending obj)
            {
                unchecked
                {
                    // A null field contributes zero, and each step multiplies by the odd constant
                    // 397 before the XOR, wrapping in unchecked arithmetic. A key with all three
                    // fields null hashes to 0.
                    var hashCode = (obj.MachineId != null ? obj.MachineId.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ (obj.ProductName != null ? obj.ProductName.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ (obj.SerialNo != null ? obj.SerialNo.GetHashCode() : 0);
                    return hashCode;
                }
            }
        }

        #endregion

        #region Fields

        

        #endregion

        #region Methods

        public KeyForSending(string machineId, string productName, string serialNo) : this()
        {
            MachineId = machineId;
            ProductName = productName;
            SerialNo = serialNo;
        }

        public KeyForSending(string productName, string serialNo):this()
        {
            ProductName = productName;
            SerialNo = serialNo;
        }

        public KeyForSending()
        {
        }

        #endregion

        #region Properties


        public string MachineId { get; set; }

        public string ProductName { get; set; }

        public string SerialNo { get; set; }


        #endregion

        #region Implementations

        public bool Equals(KeyForSending other)
        {
            if (ReferenceEquals(other, null))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return string.Equals(MachineId, other.MachineId) && string.Equals(ProductName, other.ProductName) && string.Equals(SerialNo, other.SerialNo);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // An exact type check, matching the nested comparer, so derived instances are
            // rejected.
            if (obj.GetType() != typeof(KeyForSending))
                return false;

            return Equals((KeyForSending)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same formula as the nested comparer, so both give equal keys the same
                // hash code.
                var hashCode = (MachineId != null ? MachineId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ProductName != null ? ProductName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (SerialNo != null ? SerialNo.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(KeyForSending left, KeyForSending right)
        {
            // Resolves to the static object.Equals, which returns true for two nulls and false for
            // one null, and otherwise calls the Equals(object) override.
            return Equals(left, right);
        }

        public static bool operator !=(KeyForSending left, KeyForSending right)
        {
            return !Equals(left, right);
        }

        public static IEqualityComparer<KeyForSending> MachineIdProductNameSerialNoComparer => MachineIdProductNameSerialNoComparerInstance;


        #endregion


    }
}
