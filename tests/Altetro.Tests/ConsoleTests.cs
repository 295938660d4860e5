using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Altetro.Tests
{
    public class ConsoleTests
    {
        [Fact]
        public void Console_prints_the_failure_message_of_the_job()
        {
            var missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".7z");
            var error = new StringWriter();
            var stderr = Console.Error;
            Console.SetError(error);
            try
            {
                // Fails while reading the arguments (the archive's manifest), and in the job.
                Assert.Equal(1, altetro.Program.Main(new[] { "/restore", missing }));
                Assert.Equal(1, altetro.Program.Main(new[] { "/manifest", missing }));
            }
            finally
            {
                Console.SetError(stderr);
                foreach (var listener in Trace.Listeners.OfType<ConsoleTraceListener>().ToArray())
                    Trace.Listeners.Remove(listener);
            }
            Assert.Equal(new[] { "Archiv nenalezen.", "Archiv nenalezen." }, error.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
