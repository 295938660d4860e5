using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace VALVIVEX.Tools
{
    /// <summary>
    /// BlackBox, который держит последние — что было написано в TheDoktorApplication.exe в debug.
    /// </summary>
    public class BlackBoxTraceListener : TraceListener, IEnumerable
    {
        private const int MAX_HISTORY_LENGTH = 50;

        #region Variables

        //! \brief Текущая строка для записи.
        //! \details Все сообщения типа Write (без перевода строки) пишутся сюда.
        //! А когда поступает <see cref="WriteLine"/>, текущая строка 
        //! дописывается сообщением и отправляется в <see cref="traceHistory()"/>.
        private StringBuilder pendingLine = new StringBuilder();

        private object syncObj = new object();

        //! \brief Трейс последних  сообщений <see cref="MAX_HISTORY_LENGTH"/>.
        private Queue<string> traceHistory = new Queue<string>(MAX_HISTORY_LENGTH); // история последних сообщений для отладки

        #endregion Variables

        #region Constructor
        public BlackBoxTraceListener()
            : this("blackbox")
        { }
        public BlackBoxTraceListener(String name)
            : base(name)
        { }
        #endregion Constructor

        #region Overrides

        //! \brief Записать сообщение в трейс, <see cref="pendingLine"/>.
        public override void Write(string message)
        {
            // Write is not under the lock, so text written concurrently with WriteLine can land in
            // the wrong entry.
            pendingLine.Append(message); // дожидаемся в длинную строку
        }

        //! \brief Записать сообщение, завершить трейс.
        public override void WriteLine(string message)
        {
            lock (syncObj)
            {
                // Oldest entries are dropped first so the queue never exceeds MAX_HISTORY_LENGTH
                // (50) after the enqueue.
                while (traceHistory.Count >= MAX_HISTORY_LENGTH)
                {
                    traceHistory.Dequeue();
                }

                pendingLine.Append(message); // дожидаемся в длинную строку

                traceHistory.Enqueue(pendingLine.ToString()); // записали сообщение в трейс

                // Resetting the length reuses the builder's buffer for the next line.
                pendingLine.Length = 0; // очистили пишущую строку
            }
        }

        /// <summary>
        /// Trace History lines
        /// </summary>
        public string[] TraceHistoryLines { get { return traceHistory.ToArray(); } }

        /// <summary>
        /// Return last messages in ready to print in one string
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string g in this)
            {
                sb.AppendLine(g);
            }

            return sb.ToString();
        }

        public override bool Equals(object obj)
        {
            // Listeners with the same Name count as equal, but GetHashCode keeps the reference
            // hash, so two equal listeners can hash differently.
            bool ret = obj != null && obj is BlackBoxTraceListener && string.Equals(((BlackBoxTraceListener)obj).Name, this.Name);

            if (!ret)
            {
                ret = base.Equals(obj);
            }

            return ret;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public IEnumerator GetEnumerator()
        {
            return traceHistory.GetEnumerator();
        }
        #endregion Overrides

    }
}
