/*
 * Describes an examined file by id, directory path, FileName and extension, and derives from them
 * the file name with extension and the combined path. Equality, the == and != operators,
 * GetHashCode and the static ExaminedComparer all use the same four values, with FileName compared
 * by its own value equality. The full constructor chains to the parameterless one, which creates
 * an empty FileName; the argument then replaces it and may be null. FileName must be non-null when
 * FullFileName, FullPath, IsEmpty or ToString are read.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace VALVIVEX.Tools.Log.EventReporting.Model
{
    public sealed class Examined : IEquatable<Examined>
    {
        #region Generated GetHashCode, Equals and Comparer

        private static readonly IEqualityComparer<Examined> ExaminedComparerInstance = 
            new ExaminedEqualityComparer();

        private sealed class ExaminedEqualityComparer : IEqualityComparer<Examined>
        {
            public bool Equals(Examined x, Examined y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                if (x.GetType() != y.GetType()) return false;
                // Uses the same four values as Equals(Examined) below, so a field added to one
                // must be added to the other.
                return string.Equals(x.Id, y.Id) && string.Equals(x.Path, y.Path) && object.Equals(x.FileName, y.FileName) && string.Equals(x.Extension, y.Extension);
            }

            public int GetHashCode(Examined obj)
            {
                unchecked
                {
                    // Mirrors the instance GetHashCode, so the comparer and the object hash agree
                    // for equal values.
                    var hashCode = (obj.Id != null ? obj.Id.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ (obj.Path != null ? obj.Path.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ (obj.FileName != null ? obj.FileName.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ (obj.Extension != null ? obj.Extension.GetHashCode() : 0);
                    return hashCode;
                }
            }
        }

        public bool Equals(Examined other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;
            return string.Equals(Id, other.Id) && string.Equals(Path, other.Path) && object.Equals(FileName, other.FileName) && string.Equals(Extension, other.Extension);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is Examined && Equals((Examined) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each field is folded in by multiplying by 397 and XOR-ing; unchecked lets
                // overflow wrap, and a null field contributes 0.
                var hashCode = (Id != null ? Id.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Path != null ? Path.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (FileName != null ? FileName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Extension != null ? Extension.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(Examined left, Examined right)
        {
            // Static object.Equals returns true when both are null and false when only one is,
            // before calling the overridden Equals.
            return Equals(left, right);
        }

        public static bool operator !=(Examined left, Examined right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Comparer for Examined. 
        /// It compares Id, Path, FileName and Extension.
        /// </summary>
        public static IEqualityComparer<Examined> ExaminedComparer
        {
            get { return ExaminedComparerInstance; }
        }


        #endregion

        public Examined(string id, string path, FileName fileName, string extension)
            : this()
        {
            this.Id = id;
            this.Path = path;
            this.FileName = fileName;
            this.Extension = extension;
        }

        public Examined()
        {
            this.FileName = new FileName();
        }

        public string Id { get; set; }
        public string Path { get; set; }
        public FileName FileName { get; set; }
        public string Extension { get; set; }

        public string FullFileName
        {
            get
            {
                // For example, a FileName rendering as "log1" with Extension "bz2" gives
                // "log1.bz2". With no extension no dot is added, and an empty FileName with an
                // extension gives ".bz2".
                return
                    (string.IsNullOrEmpty(this.FileName.ToString()) ? string.Empty : this.FileName.ToString()) +
                    (string.IsNullOrEmpty(this.Extension) ? string.Empty : "." + this.Extension);
            }
        }
        public string FullPath
        {
            get
            {
                // Without a Path the bare file name is returned; otherwise Path.Combine joins the
                // two with the platform separator. For example, "logs" and "log1.bz2" give
                // "logs\log1.bz2" on Windows, and an empty file name gives just "logs".
                return string.IsNullOrEmpty(this.Path)
                    ? this.FullFileName
                    : System.IO.Path.Combine(this.Path, this.FullFileName);
            }
        }

        public bool IsEmpty
        {
            // True only when there is no Id and no path text at all; a Path alone makes it
            // non-empty, because FullPath then returns at least the Path.
            get { return string.IsNullOrEmpty(Id) && string.IsNullOrEmpty(FullPath); }
        }

        public override string ToString()
        {
            return string.Format("Id={0}, FullPath={1}", this.Id, this.FullPath);
        }
    }
}
