using System;
using System.IO;
using System.Xml;
using VALVIVEX.Tools.ComTypes;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.ValidationSupport
{
    /// <summary>
    /// Represents result of document validation. 
    /// Document can be considered valid if it doesn't contain
    ///  even a single error.
    /// </summary>
    [ComVisible(true)]
    [Guid("8F3A2D62-A43F-49A9-95C0-B0576421CB17")]
    public interface IValidationResult
    {
        /// <summary>
        /// Gets number of found errors.
        /// </summary>
        int ErrorCount { get; }

        /// <summary>
        /// Gets detailed information about found errors.
        /// </summary>
        /// <param name="index">Index of the
        /// <see cref="VALVIVEX.Tools.ValidationSupport.IValidationResultInfo"/>
        /// , which should be returned.</param>
        /// <returns>
        /// Instance with details about validation result.
        /// </returns>
        IValidationResultInfo GetError(int index);

        /// <summary>
        /// Gets number of found warnings.
        /// Warnings are not the errors, but they are something,
        /// that user should pay attention to.
        /// </summary>
        int WarningCount { get; }

        /// <summary>
        /// Gets detailed information about found warnings.
        /// </summary>
        /// <param name="index">Index of the
        /// <see cref="VALVIVEX.Tools.ValidationSupport.IValidationResultInfo"/>
        /// , which should be returned.</param>
        /// <returns>
        /// Instance with details about validation result.
        /// </returns>
        IValidationResultInfo GetWarning(int index);

        /// <summary>
        /// Serializes current instance to its xml representation.
        /// </summary>
        /// <returns>
        /// Current instance represented by xml.
        /// </returns>
        string ToXml();

        /// <summary>
        /// Serializes the current instance and writes the 
        /// output to the output buffer of the IStream object.
        /// </summary>
        /// <param name="stream">IStream instance to be used for writing result.</param>
        void SaveToComStream(VALVIVEX.Tools.ComTypes.IStream stream);

        /// <summary>
        /// Loads instance data from the xml string.
        /// </summary>
        /// <param name="xml">Xml containing serialized instance of BaseClass.</param>
        void FromXml(string xml);


        /// <summary>
        /// Loads instance data from stream.
        /// </summary>
        /// <param name="stream">Stream containing data.</param>
        void LoadFromComStream(VALVIVEX.Tools.ComTypes.IStream stream);
    }

    /// <summary>
    /// Contains information about single validation error
    /// or warning.
    /// </summary>
    [ComVisible(true)]
    [Guid("B195D370-C5F5-40A5-ABEF-549A91D210B0")]
    public interface IValidationResultInfo
    {
        /// <summary>
        /// Gets ResultTypeEnum representation of the result.
        /// </summary>
        ResultTypeEnum ResultType { get; }

        /// <summary>
        /// Gets name of property involved in the validation error.
        /// </summary>
        string PropertyName { get; }

        /// <summary>
        /// Gets unique identification code of the occured issue.
        /// </summary>
        string Code { get; }

        /// <summary>
        /// Gets description of the issue.
        /// </summary>
        string Message { get; }

    }

    /// <summary>
    /// Defines type of the validation result.
    /// </summary>
    [ComVisible(true)]
    [Guid("7F24FAB3-DE2E-4BE4-B08E-400ECC6FD209")]
    public enum ResultTypeEnum
    {
        /// <summary>
        /// No explicit values are given, so INFO is 0, WARNING is 1 and ERROR is 2, and these
        /// numbers are what COM clients see. Adding or reordering members changes the values that
        /// existing callers compare against.
        /// </summary>
        INFO,
        /// <summary>
        /// A warning does not make a document invalid; only entries counted by ErrorCount do.
        /// </summary>
        WARNING,
        /// <summary>
        /// Any single result of this type is enough for the document to be treated as invalid.
        /// </summary>
        ERROR
    }

    /// <summary>
    /// This is an overall outcome, unlike ResultTypeEnum, which describes one entry. Success is 0,
    /// Warning is 1 and Error is 2, so a new member must go at the end to keep the numbers that COM
    /// clients already hold.
    /// </summary>
    [ComVisible(true)]
    [Guid("8E74A21D-3C75-4B9A-9D43-BC746D40E2DE")]
    public enum ValidationResultEnum
    {
        /// <summary>
        /// Being the first member, Success is also the value of an uninitialized
        /// ValidationResultEnum field.
        /// </summary>
        Success,
        Warning,
        /// <summary>
        /// Error outranks Warning, so a result that holds both errors and warnings should be
        /// reported as Error.
        /// </summary>
        Error
    }
}
