/*
 * Carries one log entry's sending identity: a KeyForSending, a MimeType, the Examined file it
 * refers to and a creation timestamp. Both constructors stamp DateTimeOffset with the current UTC
 * time and create a fresh Examined. The three-argument constructor also builds KeyForSending from
 * a product name and serial number and sets MimeType, while the parameterless one leaves MimeType
 * at its default enum value. Equality, the operators, the hash code and the static comparer use
 * only KeyForSending, MimeType and Examined, so two logs created at different times with the same
 * key and file are equal.
 */
using System;
using System.Collections.Generic;
using VALVIVEX.Tools.Log.EventReporting.Abstracts;
using VALVIVEX.Tools.Repositories.FileSystem.Abstract;

namespace VALVIVEX.Tools.Log.EventReporting.Model
{
    public sealed class UnifiedLog : IUnifiedLog, IEquatable<UnifiedLog>
    {
        #region Generated GetHashCode, Equals and Comparer for KeyForSending, MimeType, Examined

        private static readonly IEqualityComparer<UnifiedLog> KeyForSendingMimeTypeExaminedComparerInstance = 
            new KeyForSendingMimeTypeExaminedEqualityComparer();

        private sealed class KeyForSendingMimeTypeExaminedEqualityComparer : IEqualityComparer<UnifiedLog>
        {
            public bool Equals(UnifiedLog x, UnifiedLog y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                if (x.GetType() != y.GetType()) return false;
                // KeyForSending goes through object.Equals, so its own Equals decides; Examined
                // compares by value.
                return object.Equals(x.KeyForSending, y.KeyForSending) && x.MimeType == y.MimeType && object.Equals(x.Examined, y.Examined);
            }

            public int GetHashCode(UnifiedLog obj)
            {
                unchecked
                {
                    var hashCode = (obj.KeyForSending != null ? obj.KeyForSending.GetHashCode() : 0);
                    // MimeType enters the hash as its integer value; unchecked lets the 397
                    // multiplications wrap on overflow.
                    hashCode = (hashCode * 397) ^ (int) obj.MimeType;
                    hashCode = (hashCode * 397) ^ (obj.Examined != null ? obj.Examined.GetHashCode() : 0);
                    return hashCode;
                }
            }
        }

        public bool Equals(UnifiedLog other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;
            return object.Equals(KeyForSending, other.KeyForSending) && MimeType == other.MimeType && object.Equals(Examined, other.Examined);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is UnifiedLog && Equals((UnifiedLog) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (KeyForSending != null ? KeyForSending.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int) MimeType;
                hashCode = (hashCode * 397) ^ (Examined != null ? Examined.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(UnifiedLog left, UnifiedLog right)
        {
            // Static object.Equals handles nulls on either side before calling the overridden
            // Equals.
            return Equals(left, right);
        }

        public static bool operator !=(UnifiedLog left, UnifiedLog right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Comparer for UnifiedLog. 
        /// It compares KeyForSending, MimeType and Examined.
        /// </summary>
        public static IEqualityComparer<UnifiedLog> KeyForSendingMimeTypeExaminedComparer
        {
            get { return KeyForSendingMimeTypeExaminedComparerInstance; }
        }


        #endregion


        public UnifiedLog(MimeType mimeType, string productName, string serialNo)
        {
            this.SetDateTimeOffsetInUtcTicks();
            this.MimeType = mimeType;
            this.KeyForSending = new KeyForSending(productName, serialNo);
            this.Examined = new Examined();
        }

        public UnifiedLog()
        {
            this.SetDateTimeOffsetInUtcTicks();
            this.KeyForSending = new KeyForSending();
            this.Examined = new Examined();
        }

        private void SetDateTimeOffsetInUtcTicks()
        {
            // DateTime.UtcNow has Kind Utc, so the resulting offset is zero and UtcTicks equals
            // Ticks.
            this.DateTimeOffset = new DateTimeOffset(DateTime.UtcNow);
        }

        /// <summary>
        /// Can be changed after construction; UnifiedJson reads it for its Timestamp and
        /// RestNanoseconds.
        /// </summary>
        public DateTimeOffset DateTimeOffset { get; set; }

        public KeyForSending KeyForSending { get; set; }

        public MimeType MimeType { get; set; }

        public Examined Examined { get; set; }
    }
}
