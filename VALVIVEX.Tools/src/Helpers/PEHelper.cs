/*
 * Reads the linker time stamp from the PE header of an assembly's file on disk and converts it to
 * UTC.
 */
using System;
using System.IO;
using System.Reflection;

namespace VALVIVEX.Tools.Helpers
{
    //https://blogs.msdn.microsoft.com/yizhang/2011/03/08/yet-another-how-to-get-assembly-build-date/
    //https://stackoverflow.com/questions/1600962/displaying-the-build-date
    public static class PEHelper
    {
        public static DateTime GetBuildTimeUtcFromPEHeader(Assembly assembly)
        {
            if (assembly == null) throw new ArgumentNullException(nameof(assembly));

            UInt32 dwTimeDateStamp;

            using(var fs = new FileStream(assembly.Location, FileMode.Open, FileAccess.Read, FileShare.Read))
            using(var br = new BinaryReader(fs))
            {
                checked
                {
                    // Offset 0x3C holds the file offset of the PE signature.
                    long peHOffset = 0x3c;
                    br.BaseStream.Position = peHOffset;
                    peHOffset = br.ReadUInt32();

                    // Skipping the signature, machine and section-count fields lands on the
                    // four-byte TimeDateStamp field.
                    peHOffset += 4; //magic number
                    peHOffset += 2; //machine
                    peHOffset += 2; //number of sections

                    br.BaseStream.Position = peHOffset;

                    dwTimeDateStamp = br.ReadUInt32();
                }
            }


            var origin = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            // The stamp counts seconds since the Unix epoch; one second is 10000000 ticks.
            origin += new TimeSpan(10000000L * dwTimeDateStamp);

            // Any stamp before a fixed cutoff is treated as invalid rather than returned.
            if (origin < new DateTime(2017, 1, 1, 0, 0, 0, DateTimeKind.Utc)) throw new InvalidOperationException($"Invalid time of build '{origin}'");

            return origin; 
        }
    }
}
