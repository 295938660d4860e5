using System;
using System.Diagnostics;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading;
using System.Net;
using System.Text;

namespace valvivex.update
{
    #region "...EventArgs" 

    /// <summary>
    /// argumenty udalosti cteni logu 
    /// </summary>
    public class ProgressReadingLogEventArgs : StartReadingEventArgs
    {
        #region "promenne"

        private string logMessage;
        private int percentage;
        private int readBytes;

        #endregion

        /// <summary>
        /// pri zahajeni cteni
        /// </summary>
        /// <param name="lu"></param>
        /// <param name="lm"></param>
        /// <param name="rb"></param>
        /// <param name="pr"></param>
        public ProgressReadingLogEventArgs(Uri lu, string lm, int rb, int pr) : base(lu)
        {
            logMessage = lm;
            readBytes = rb;
            percentage = pr;
        }

        public string LogMessage
        {
            get { return logMessage; }
        }

        public int Percentage
        {
            get { return percentage; }
        }

        public int ReadBytes
        {
            get { return readBytes; }
        }
    }

    /// <summary>
    /// argumenty udalosti
    /// </summary>
    public class StartReadingEventArgs : EventArgs
    {
        private Uri logUrl;

        /// <summary>
        /// udalost udavajici url log souboru
        /// </summary>
        /// <param name="lu"></param>
        public StartReadingEventArgs(Uri lu)
        {
            logUrl = lu;
        }

        /// <summary>
        /// url log souboru
        /// </summary>
        public Uri LogUrl
        {
            get { return logUrl; }
        }
    }

    /// <summary>
    /// udalost ukonceni cteni logu 
    /// </summary>
    public class StopReadingEventArgs : StartReadingEventArgs
    {
        private HttpStatusCode returnCode;

        public StopReadingEventArgs(Uri lu, HttpStatusCode rc) : base(lu)
        {
            returnCode = rc;
        }

        /// <summary>
        /// navratovy kod http pozadavku
        /// </summary>
        public HttpStatusCode ReturnCode
        {
            get { return returnCode; }
        }
    }

    #endregion

    /// <summary>
    /// trida pro cteni log souboru na dalku
    /// provádí žádost do path serveru
    /// </summary>
    public class LogFile
    {
        #region "konstanty"

        public readonly int webBytesToRead = 20*1024;

        #endregion

        #region "promenne"

        private string logMessage;
        private Uri logurl;
        private int percentage;
        private int readbytes;
        private int readBytes;
        private HttpStatusCode returnStatusCode;

        #endregion

        /// <summary>
        /// url do path 
        /// </summary>
        /// <param name="lu">Uri adresa log souboru</param>
        public LogFile(Uri lu)
        {
            logurl = lu;
            readbytes = 0;
        }

        /// <summary>
        /// Událost pro indikaci přečtení jedné části log souboru z path serveru
        /// </summary>
        public event ProgressReadingLogEventHandler ProgressReadingLog;

        public delegate void ProgressReadingLogEventHandler(object o, ProgressReadingLogEventArgs e);

        /// <summary>
        /// stratReadingLog udalost se spusti pred startem stahovani
        /// </summary>
        public event StartReadingLogEventHandler StartReadingLog;

        public delegate void StartReadingLogEventHandler(object sender, StartReadingEventArgs e);

        /// <summary>
        /// stopReadingLog udalost se spusti pri cteni neukonceneho logu
        /// </summary>
        public event StopReadingLogEventHandler StopReadingLog;

        public delegate void StopReadingLogEventHandler(object sender, StopReadingEventArgs e);

        /// <summary>
        /// posledni token precteny z logu 
        /// </summary>
        public string LogMessage
        {
            get { return logMessage; }
        }

        /// <summary>
        /// analyza logu a navrat provadene akce
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static string getLogMsiAction(string inputString)
        {
            string recentActionName = null;
            DateTime lastAction = new DateTime();
            var logMatches = Regex.Matches(inputString.ToLower(), @"\[([0-9]+):([0-9]+):([0-9]+):([0-9]*)\]: doing action: ([a-z]+)");
            foreach (Match match in logMatches)
            {
                DateTime actionTime = new DateTime();
                actionTime = actionTime.AddHours(int.Parse(match.Groups[1].Value));
                actionTime = actionTime.AddMinutes(int.Parse(match.Groups[2].Value));
                actionTime = actionTime.AddSeconds(int.Parse(match.Groups[3].Value));
                actionTime = actionTime.AddMilliseconds(int.Parse(match.Groups[4].Value));

                if (lastAction.CompareTo(actionTime) < 0)
                {
                    recentActionName = match.Groups[5].Value;
                    lastAction = actionTime;
                }
            }

            return recentActionName;
        }

        /// <summary>
        /// Čtení log souboru z path serveru
        /// spouští počáteční událost StartReadingLog, progresní událost ProgressReadingLog
        /// a událost StopReadingLog 
        /// </summary>
        /// <returns>stav zpracování po ukončení čtení</returns>
        public bool Read()
        {
            string responseString;
            bool processing = true;

            try
            {
                CheckRead();

                Stream responseStream;
                int countReadBytes = 0;
                while (processing)
                {
                    readFromWeb(out responseStream);
                    countReadBytes++;
                    if (responseStream != null)
                    {
                        using (var reader = new StreamReader(responseStream, new UnicodeEncoding(false, false), false))
                        {
                            logMessage = reader.ReadToEnd();
                            OnProgressReadingLog();
                            processing = !isVerboseLogFinished(LogMessage);
                            if (processing) OnStopReadingLog();
                        }
                    }
                    // readFromWeb waited in vain: no answer (server unreachable) or an error instead
                    // of a part of the log or 416 (nothing new yet), so no more of the log comes.
                    else if (returnStatusCode != HttpStatusCode.OK && returnStatusCode != HttpStatusCode.PartialContent && returnStatusCode != HttpStatusCode.RequestedRangeNotSatisfiable)
                        processing = false;
                    Thread.Sleep(100);
                }
            }
            catch (WebException e)
            {
                processing = false;
                if (e.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = (HttpWebResponse)e.Response;
                    returnStatusCode = response.StatusCode;
                    responseString = "StatusCode : " + response.StatusCode;
                }
                Trace.WriteLine(e.ToString());
                return processing;
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }

            return processing;
        }

        /// <summary>
        /// [private] metoda pro kontrolu dostupnosti logu
        /// </summary>
        /// <param name="state">pouze pro komunikaci v ramci Timeru</param>
        private void checkLogFile(Object state)
        {
            LogFileState checkState = (LogFileState) state;
            HttpWebRequest request = null;
            HttpWebResponse response = null;

            request = (HttpWebRequest) WebRequest.Create(logurl);
            request.KeepAlive = false;

            request = (HttpWebRequest)WebRequest.Create(logurl);
            request.KeepAlive = false;


            checkState.Count++;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
                checkState.StatusCode = response.StatusCode;
            }
            catch (WebException e)
            {
                if (e.Status == WebExceptionStatus.ProtocolError)
                {
                    var response2 = (HttpWebResponse)e.Response;
                    checkState.StatusCode = response2.StatusCode;
                }
            }


        }

        /// <summary>
        /// metoda pro kontrolu http statusu
        /// cte file z path serveru v ramci timer cyklu /checkLogFile/
        /// 20 cyklus 6 sec
        /// </summary>
        /// <exception cref="InvalidOperationException">status http status tj. not OK, tudiz necte se file</exception>
        private void CheckRead()
        {
            var checkState = new LogFileState();
            var stateTimer = new Timer(checkLogFile, checkState, 0, 300);
            while (checkState.StatusCode != HttpStatusCode.OK && checkState.Count != 20)
            {
                Thread.Sleep(100);
            }
            stateTimer.Dispose();

            if (checkState.StatusCode == HttpStatusCode.OK) OnStartReadingLog();
            else
                throw new InvalidOperationException(string.Format("Selhalo získání logu z: {0} httpstatus: {1}",
                                                                  logurl.ToString(), checkState.StatusCode.ToString()));
        }

        private bool isVerboseLogFinished(string inputString)
        {
            bool result = false;
            if (Regex.Match(inputString.ToLower(), @"verbose logging stopped:").Success)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Událost čtení probíhá,  která signalizuje část stáhnutého souboru
        /// </summary>
        private void OnProgressReadingLog()
        {
            if (ProgressReadingLog != null)
                ProgressReadingLog(this,
                                   new ProgressReadingLogEventArgs(logurl, logMessage, readbytes, percentage));
        }

        /// <summary>
        /// zahájení stahování
        /// </summary>
        /// <remarks>
        /// testem stažení je statusCode http OK
        /// </remarks>
        private void OnStartReadingLog()
        {
            if (StartReadingLog != null) StartReadingLog(this, new StartReadingEventArgs(logurl));
        }

        /// <summary>
        /// událost čtení souboru s návratovým kódem http
        /// </summary>
        private void OnStopReadingLog()
        {
            if (StopReadingLog != null) StopReadingLog(this, new StopReadingEventArgs(logurl, returnStatusCode));
        }

        /// <summary>
        /// čtení souboru logu z path serveru
        /// 
        /// File se čte v rámci timer cyklu /readweb/ od posledně přečteného místa
        /// </summary>
        /// <param name="responseStream"></param>
        private void readFromWeb(out Stream responseStream)
        {
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            responseStream = null;
            var fs = new LogFileState2();
            fs.ReadBytes = readBytes;
            string responseString = null;
            try
            {
                var stateTimer = new Timer(readweb, fs, 1000, 1000);
                while (fs.Count < 50)
                {
                    if (fs.StatusCode == HttpStatusCode.OK || fs.StatusCode == HttpStatusCode.PartialContent || fs.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable)
                        break;
                    Thread.Sleep(200);
                }
                if (String.IsNullOrEmpty(responseString))
                {
                    stateTimer.Dispose();
                    stateTimer = null;
                    returnStatusCode = fs.StatusCode;
                    if (fs.StatusCode == HttpStatusCode.OK || fs.StatusCode == HttpStatusCode.PartialContent)
                    {
                        responseStream = fs.ResponseStream;
                        readBytes = fs.ReadBytes;
                    }

                    responseString = "test";
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// čtení web souboru 
        /// </summary>
        /// <param name="state">pouze pro komunikaci v ramci Timeru</param>
        private void readweb(Object state)
        {
            HttpWebRequest request = null;
            LogFileState2 returnState = (LogFileState2) state;
            try
            {
                returnState.Count++;
                returnState.ResponseStream = null;

                request = (HttpWebRequest)WebRequest.Create(logurl);
                request.KeepAlive = false;

                if (returnState.ReadBytes != 0)
                    request.AddRange(returnState.ReadBytes);
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                string contentLength = response.Headers["Content-Length"];
                if (contentLength != null)
                    returnState.ReadBytes += Int32.Parse(contentLength);
                returnState.StatusCode = response.StatusCode;
                returnState.ResponseStream = response.GetResponseStream();
            }
            catch (WebException e)
            {
                if (e.Status == WebExceptionStatus.ProtocolError)
                {
                    var response2 = (HttpWebResponse)e.Response;
                    returnState.StatusCode = response2.StatusCode;
                    response2.Close();
                }
                Trace.WriteLine(e.ToString());
            }
        }
    }

    public class LogFileState
    {
        private int count;
        private HttpStatusCode statusCode;

        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        public HttpStatusCode StatusCode
        {
            get { return statusCode; }
            set { statusCode = value; }
        }
    }

    public class LogFileState2
    {
        private int count;
        private int readbytes;
        private Stream responsestream;
        private HttpStatusCode statusCode;

        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        public int ReadBytes
        {
            get { return readbytes; }
            set { readbytes = value; }
        }

        public Stream ResponseStream
        {
            get { return responsestream; }
            set { responsestream = value; }
        }

        public HttpStatusCode StatusCode
        {
            get { return statusCode; }
            set { statusCode = value; }
        }
    }
}
