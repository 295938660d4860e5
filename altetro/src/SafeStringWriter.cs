namespace altetro
{
    using System.IO;

    /// <summary>
    /// A StringWriter that the background job writes to while callers read it: every write and
    /// read holds one lock.
    /// </summary>
    public class SafeStringWriter : StringWriter
    {
        private readonly object sync = new object();

        public override void Write(char value)
        {
            lock (sync) base.Write(value);
        }

        public override void Write(string value)
        {
            lock (sync) base.Write(value);
        }

        public override void Write(char[] buffer, int index, int count)
        {
            lock (sync) base.Write(buffer, index, count);
        }

        public override void WriteLine(string value)
        {
            lock (sync) base.WriteLine(value);
        }

        public override string ToString()
        {
            lock (sync) return base.ToString();
        }
    }
}
