// Stand-in: part of the client library of the document repository server (not in this repository).
using System;

namespace ERepository
{
    /// <summary>Which AIS database (tenant) a Starter works on, and how it signs in.</summary>
    public class InitParams
    {
        public string AisType { get; set; }
        public string AisUrl { get; set; }
        public string ServerName { get; set; }
        public string Username { get; set; }
        public bool UseDefaultCredentials { get; set; }

        internal string Password { get; private set; }

        public void SetPassword(string password)
        {
            Password = password;
        }
    }

    public class ProgressMessageEventArgs : EventArgs
    {
        public ProgressMessageEventArgs(string message, int progressPercent = -1)
        {
            Message = message;
            ProgressAvailable = progressPercent >= 0;
            ProgressPercent = progressPercent;
        }

        public string Message { get; }
        public bool ProgressAvailable { get; }
        public int ProgressPercent { get; }
    }
}

namespace ERepository.ErrorHandling
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using VALVIVEX.Tools.Exceptions;

    /// <summary>Several errors meant for the user, reported together.</summary>
    public class UserAggregateException : Exception
    {
        public UserAggregateException(string message, IEnumerable<UserException> innerExceptions)
            : base(message)
        {
            InnerExceptions = new ReadOnlyCollection<UserException>(new List<UserException>(innerExceptions));
        }

        public ReadOnlyCollection<UserException> InnerExceptions { get; }
    }
}
