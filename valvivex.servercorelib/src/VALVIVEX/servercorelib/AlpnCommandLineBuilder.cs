/*
 * Builds a JVM option that puts an ALPN boot jar in front of the boot class path, picking the jar
 * by the version of the bundled jre\bin\java.exe. BuildCmdParamForAlpn reads that file's product
 * version and looks it up in a table filled by the constructor. It then checks that the chosen jar
 * exists under java\lib\alpn and returns "-Xbootclasspath/p:lib/alpn/<jar>". In every other case
 * it returns null.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System;

namespace valvivex.servercorelib
{
    public class AlpnCommandLineBuilder
    {
        /// <summary>
        /// Trace switch named after the class in lower case and on by default through the value
        /// "1". It gates the entry, exit and lookup traces, while exceptions are traced regardless.
        /// </summary>
        private static readonly System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(AlpnCommandLineBuilder).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(AlpnCommandLineBuilder).ToString(), "1");


        /// <summary>
        /// Fills the lookup table, whose keys are major.minor.build in the form
        /// BuildCmdParamForAlpn produces; several versions share one jar. A java.exe whose product
        /// version parts are 8, 0 and 121 gives the key "8.0.121" and the jar
        /// alpn-boot-8.1.11.v20170118.jar.
        /// </summary>
        public AlpnCommandLineBuilder()
        {
            version2jar["7.0.40"] = "alpn-boot-7.1.0.v20141016.jar";
            version2jar["7.0.45"] = "alpn-boot-7.1.0.v20141016.jar";
            version2jar["7.0.51"] = "alpn-boot-7.1.0.v20141016.jar";
            version2jar["7.0.55"] = "alpn-boot-7.1.0.v20141016.jar";
            version2jar["7.0.60"] = "alpn-boot-7.1.0.v20141016.jar";
            version2jar["7.0.65"] = "alpn-boot-7.1.0.v20141016.jar";
            version2jar["7.0.67"] = "alpn-boot-7.1.0.v20141016.jar";
            version2jar["7.0.71"] = "alpn-boot-7.1.2.v20141202.jar";
            version2jar["7.0.72"] = "alpn-boot-7.1.2.v20141202.jar";
            version2jar["7.0.75"] = "alpn-boot-7.1.3.v20150130.jar";
            version2jar["7.0.76"] = "alpn-boot-7.1.3.v20150130.jar";
            version2jar["7.0.79"] = "alpn-boot-7.1.3.v20150130.jar";
            version2jar["7.0.80"] = "alpn-boot-7.1.3.v20150130.jar";

            version2jar["8.0"] = "alpn-boot-8.1.0.v20141016.jar";
            version2jar["8.0.0"] = "alpn-boot-8.1.0.v20141016.jar";
            version2jar["8.0.05"] = "alpn-boot-8.1.0.v20141016.jar";
            version2jar["8.0.5"] = "alpn-boot-8.1.0.v20141016.jar";
            version2jar["8.0.11"] = "alpn-boot-8.1.0.v20141016.jar";
            version2jar["8.0.20"] = "alpn-boot-8.1.0.v20141016.jar";
            version2jar["8.0.25"] = "alpn-boot-8.1.2.v20141202.jar";
            version2jar["8.0.31"] = "alpn-boot-8.1.3.v20150130.jar";
            version2jar["8.0.40"] = "alpn-boot-8.1.3.v20150130.jar";
            version2jar["8.0.45"] = "alpn-boot-8.1.3.v20150130.jar";

            version2jar["8.0.51"] = "alpn-boot-8.1.4.v20150727.jar";
            version2jar["8.0.60"] = "alpn-boot-8.1.5.v20150921.jar";
            version2jar["8.0.65"] = "alpn-boot-8.1.6.v20151105.jar";
            version2jar["8.0.66"] = "alpn-boot-8.1.6.v20151105.jar";
            version2jar["8.0.71"] = "alpn-boot-8.1.7.v20160121.jar";
            version2jar["8.0.72"] = "alpn-boot-8.1.7.v20160121.jar";
            version2jar["8.0.73"] = "alpn-boot-8.1.7.v20160121.jar";
            version2jar["8.0.74"] = "alpn-boot-8.1.7.v20160121.jar";
            version2jar["8.0.77"] = "alpn-boot-8.1.7.v20160121.jar";
            version2jar["8.0.91"] = "alpn-boot-8.1.7.v20160121.jar";
            version2jar["8.0.92"] = "alpn-boot-8.1.8.v20160420.jar";
            version2jar["8.0.101"] = "alpn-boot-8.1.9.v20160720.jar";
            version2jar["8.0.102"] = "alpn-boot-8.1.9.v20160720.jar";
            version2jar["8.0.111"] = "alpn-boot-8.1.9.v20160720.jar";
            version2jar["8.0.112"] = "alpn-boot-8.1.10.v20161026.jar";
            version2jar["8.0.121"] = "alpn-boot-8.1.11.v20170118.jar";
            version2jar["8.0.1210"] = "alpn-boot-8.1.11.v20170118.jar";

        }

        /// <summary>
        /// Exact-match table from java.exe version key to jar file name; a version that is not
        /// listed yields no option.
        /// </summary>
        private Dictionary<string, string> version2jar = new Dictionary<string, string>();

        public string BuildCmdParamForAlpn(string cgmserverPath)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+BuildCmdParamForAlpn|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), cgmserverPath));
            string retVal = null;
            try
            {
                var jreJavaPath = Path.Combine(cgmserverPath, @"jre\bin\java.exe");
                if (File.Exists(jreJavaPath))
                {
                    var fileVersionInfo = FileVersionInfo.GetVersionInfo(jreJavaPath);
                    // The parts are formatted as plain invariant integers, so a key never carries
                    // leading zeros or a revision part.
                    string cmParts = string.Format("{0}.{1}.{2}",
                                                   fileVersionInfo.ProductMajorPart.ToString(CultureInfo.InvariantCulture),
                                                   fileVersionInfo.ProductMinorPart.ToString(CultureInfo.InvariantCulture),
                                                   fileVersionInfo.ProductBuildPart.ToString(CultureInfo.InvariantCulture)
                                                   );

                    string alpnBootJaFileName;
                    if (version2jar.TryGetValue(cmParts, out alpnBootJaFileName) && !string.IsNullOrWhiteSpace(alpnBootJaFileName))
                    {
                        Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|alpnBootJaFileName|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), alpnBootJaFileName));
                        // Existence is checked at an absolute path under cgmserverPath\java, but
                        // the option returned below uses the relative path lib/alpn/<jar>, which
                        // the JVM resolves against its working directory. The option points to the
                        // checked file only when java starts in cgmserverPath\java.
                        var alpnBootJaFileNameFullPath = Path.Combine(cgmserverPath, @"java\lib\alpn",  alpnBootJaFileName);
                        if (System.IO.File.Exists(alpnBootJaFileNameFullPath))
                        {
                            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|alpnBootJaFileName found|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), alpnBootJaFileNameFullPath));
                            var alpnJarLocation = "lib/alpn/" + alpnBootJaFileName;
                            // The /p form prepends the jar to the boot class path, so its classes
                            // load before the runtime's own.
                            retVal = "-Xbootclasspath/p:" + alpnJarLocation;
                        }
                        else
                        {
                            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|alpnBootJaFileName NOT found|{1}|{2}", ssIntf.DisplayName, DateTime.Now.ToString("s"), alpnBootJaFileNameFullPath));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as an unreadable version resource, ends with null, which
                // callers handle the same way as an unknown version.
                retVal = null;
                Trace.WriteLine(ex.ToString());
            }
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-BuildCmdParamForAlpn|{1}|{2}|{3}", ssIntf.DisplayName, DateTime.Now.ToString("s"), cgmserverPath, retVal));
            return retVal;
        }
    }
}
