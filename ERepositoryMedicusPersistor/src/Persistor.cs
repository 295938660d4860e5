/*
 * Stores documents as files on a Firebird database server and keeps their metadata as rows in the
 * EDOKUMENT table, behind the IWarehouse interface; only the EPARAFA_WAREHOUSE_DIR repository is
 * accepted for writes and listings. Each public operation checks the tenant and its arguments,
 * then opens an ATransaction, which either opens its own connection and transaction or borrows one
 * passed in through state. All file I/O goes through server-side functions such as A_FileSave,
 * A_FileAppend, A_FileLoad, A_FileRename and A_FileDelete, each called as a SELECT from
 * RDB$DATABASE, with file paths split into directory and file name. ATransaction first calls
 * A_SetRoot with the database file's directory, and the paths passed afterwards are relative ones
 * that begin with the repository name. Write operations commit once at the end. LoadFileContent
 * instead hands back a FbDataReaderStreamWrapper, which owns the reader, the command and the
 * transaction until it is disposed.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Security.Cryptography;
using VALVIVEX.Tools;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using FirebirdSql.Data.FirebirdClient;
using ERepositoryServer;
using ERepositoryServer.Persistence;

using altetro;
using valvivex.lib;
using valvivex.servercore;
using valvivex.servermanager;
using System.IO.Compression;
using System.Linq;
using System.Xml;

namespace ERepositoryMedicusPersistor
{
  /// <summary>
  /// The class has no instance fields, only constants and nested helpers. Every call builds its
  /// connection from the Tenant's AisUrl, so calls share nothing but what the database itself
  /// holds.
  /// </summary>
  public class Persistor : IWarehouse
  {
    /// <summary>
    /// Owns either a transaction it opened itself or one borrowed from the caller. Only an owned
    /// transaction, marked by a non-null _connection, is committed, rolled back or disposed here. A
    /// borrowed one is left entirely to whoever supplied it, so nested operations can share one
    /// transaction without ending it early.
    /// </summary>
    internal class ATransaction : IDisposable
    {
      private FbTransaction _transaction;
      private FbConnection _connection;
      /// <summary>
      /// Set by Commit or Rollback so that Dispose does not roll back a transaction that has
      /// already been ended.
      /// </summary>
      private bool _finished = false;
      
      public ATransaction(string aisUrl)
      : this(aisUrl, null)
      {
      }
      
      internal ATransaction(string aisUrl, object state)
      {
        // When state is another ATransaction, its inner FbTransaction is taken through the
        // implicit operator. _connection stays null, so this instance is a non-owning view and
        // A_SetRoot is not called again.
        _transaction = state as ATransaction;
        if (_transaction != null)
          return;
        
        // A raw FbTransaction passed as state is borrowed the same way and also skips A_SetRoot.
        _transaction = state as FbTransaction;
        if (_transaction != null)
          return;

        // Owned transactions use a pooled connection. The connections GetTenants opens to probe
        // databases are not pooled.
        _connection = CreateConnection(aisUrl, true);
        _connection.Open();
        _transaction = _connection.BeginTransaction();

        // The directory that holds the database file becomes the root for the server-side file
        // functions. Those functions later receive relative paths such as the repository name
        // followed by a folder.
        string repoRoot = Path.GetDirectoryName(_connection.Database).Trim();
        if (string.IsNullOrEmpty(repoRoot))
          throw new ArgumentException("Could not get repository root directory for database '" + aisUrl + "'.");
        using (FbCommand cmd = CreateCommand("select A_SetRoot(@PATH) as \"RESULT\" from RDB$DATABASE"))
        {
          cmd.Parameters.AddWithValue("@PATH", repoRoot);
          // A_SetRoot returns 0 when it fails. That result becomes an ArgumentException before any
          // file function can run against the wrong root.
          if ((int)cmd.ExecuteScalar() == 0)
            throw new ArgumentException("Could not set repository root directory for database '" + aisUrl + "'.");
        }
      }
      
      public FbConnection Connection
      {
        // The connection is read from the transaction rather than from _connection, so this also
        // works for borrowed transactions, where _connection is null.
        get { return _transaction.Connection; }
      }
      
      private bool OwnTransaction
      {
        get { return _connection != null; }
      }

      private bool Finished
      {
        // A transaction that no longer reports a connection is also treated as finished, so
        // Dispose skips the rollback.
        get { return _finished || _transaction.Connection == null; }
      }
      
      public void Commit()
      {
        // On a borrowed transaction this does nothing; the owner decides when to commit.
        if (OwnTransaction)
        {
          _transaction.Commit();
          _finished = true;
        }
      }

      public void Rollback()
      {
        if (OwnTransaction)
        {
          _transaction.Rollback();
          _finished = true;
        }
      }
      
      public void Dispose()
      {
        if (OwnTransaction)
        {
          // An owned transaction that was neither committed nor rolled back is rolled back here.
          // As a result, an exception inside a using block undoes that operation's database
          // changes.
          if (!Finished)
            _transaction.Rollback();
          _transaction.Dispose();
          if (_connection != null)
            _connection.Dispose();
        }
      }
      
      public FbCommand CreateCommand(string sql)
      {
        // Passing this relies on the implicit conversion below to hand FbCommand the underlying
        // FbTransaction.
        return new FbCommand(sql, Connection, this);
      }
      
      /// <summary>
      /// Lets an ATransaction be used wherever an FbTransaction is expected; a null ATransaction
      /// converts to null.
      /// </summary>
      public static implicit operator FbTransaction(ATransaction at)
      {
        if (at == null)
          return null;
        return at._transaction;
      }
    }
    
    /// <summary>
    /// A forward-only, read-only Stream over a data reader whose rows each carry a byte array in a
    /// DATA column. Consecutive rows are presented as one continuous byte sequence. Seeking,
    /// setting the position and writing all throw NotSupportedException.
    /// </summary>
    private class FbDataReaderStreamWrapper: Stream
    {
      private FbDataReader _reader;
      /// <summary>
      /// The declared total size. A negative value means the size is unknown, and then Length
      /// throws as the Stream contract allows.
      /// </summary>
      private long _length;
      /// <summary>
      /// Runs once, at the first Read that finds no more rows, right after the reader is closed.
      /// </summary>
      private Action _onFinish;
      /// <summary>
      /// Runs from Dispose. Cleanup of the reader, the command and the transaction is delegated to
      /// it rather than done by the stream.
      /// </summary>
      private Action _onDispose;
      
      /// <summary>
      /// Counts the bytes handed out so far; it is reported by Position but can never be set.
      /// </summary>
      private long _position;
      /// <summary>
      /// Holds the current row's bytes. Null means the next non-empty Read must fetch a row first.
      /// </summary>
      private byte[] _buffer;
      private int _bufferPosition;
      private bool _finished = false;
      private bool _disposed = false;
      
      public FbDataReaderStreamWrapper(FbDataReader reader, long length, Action onFinish, Action onDispose)
      {
        if (reader == null)
          throw new ArgumentNullException("reader");
        _reader = reader;
        _length = length;
        _onFinish = onFinish;
        _onDispose = onDispose;
      }

      /// <summary>
      /// Marks the stream disposed so that later Reads throw ObjectDisposedException, then hands
      /// resource cleanup to the callback.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
        base.Dispose(disposing);
        _disposed = true;
        if (_onDispose != null)
          _onDispose();
      }
      
      public override bool CanRead
      {
        get { return true; }
      }
      
      public override bool CanSeek
      {
        get { return false; }
      }
      
      public override bool CanWrite
      {
        get { return false; }
      }
      
      public override long Length
      {
        get
        {
          if (_length < 0L)
            throw new NotSupportedException();
          return _length;
        }
      }
      
      public override long Position
      {
        get { return _position; }
        set { throw new NotSupportedException(); }
      }
      
      public override void Flush()
      {
      }
      
      /// <summary>
      /// Each call returns at most the rest of the current row, so callers must loop until 0.
      /// Worked example: rows of 10 and 4 bytes with count 8 return 8, then 2, then 4, then 0. The
      /// final 0 closes the reader and runs _onFinish.
      /// </summary>
      public override int Read(byte[] buffer, int offset, int count)
      {
        if (buffer == null)
          throw new ArgumentNullException("buffer");
        if (offset < 0)
          throw new ArgumentOutOfRangeException("offset", offset, "offset must be >= 0");
        if (count < 0)
          throw new ArgumentOutOfRangeException("count", count, "count must be >= 0");
        if (offset + count > buffer.Length)
          throw new ArgumentException(string.Format("The sum of offset '{0}' and count '{1}' is larger than the buffer length '{2}'.", offset, count, buffer.Length));
        if (_disposed)
          throw new ObjectDisposedException(GetType().Name);
        // After the end has been reached, count is forced to 0, so the reader is never touched
        // again and later calls return 0.
        if (_finished)
          count = 0;
        
        // A new row is fetched only when the caller asked for bytes and the previous row has been
        // used up. A Read with count 0 therefore never advances the reader.
        if (count > 0 && _buffer == null)
        {
          if (_reader.Read())
          {
            _buffer = (byte[])_reader["DATA"];
            _bufferPosition = 0;
          }
          else
          {
            // _finished is set before the callback runs, so closing the reader and calling
            // _onFinish happen once at most.
            _finished = true;
            _reader.Close();
            if (_onFinish != null)
              _onFinish();
            count = 0;
          }
        }
        if (count > 0)
        {
          // The copy is capped at the bytes left in the current row, so one Read never spans two
          // rows.
          count = Math.Min(count, _buffer.Length - _bufferPosition);
          Array.Copy(_buffer, _bufferPosition, buffer, offset, count);
          _bufferPosition += count;
          // Dropping the used-up row makes the next Read fetch the following one.
          if (_bufferPosition >= _buffer.Length)
            _buffer = null;
          _position += count;
        }
        return count;
      }
      
      public override long Seek(long offset, SeekOrigin origin)
      {
        throw new NotSupportedException();
      }
      
      public override void SetLength(long value)
      {
        throw new NotSupportedException();
      }
      
      public override void Write(byte[] buffer, int offset, int count)
      {
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Only subscribers and tenants of this AIS type are handled. GetTenants skips other types, and
    /// CheckTenant rejects them.
    /// </summary>
    private const string MEDICUS_AIS_TYPE = "MEDICUS";
    /// <summary>
    /// The only repository name accepted. CheckRepository rewrites any case variant of it to this
    /// exact spelling.
    /// </summary>
    internal const string EPARAFA_WAREHOUSE_DIR = "eParafa";
    /// <summary>
    /// Visit IDs take the form type, then this separator, then a numeric record id. It matches the
    /// '-' that the SQL selects place between TYP and IDREC to build VISITID.
    /// </summary>
    internal const char VISIT_ID_SEPARATOR = '-';
    /// <summary>
    /// User name and password used for every connection that CreateConnection builds.
    /// </summary>
    internal const string FB_USERNAME = "MEDISR";
    internal const string FB_PASSWORD = "<FB_PASSWORD>";

    /// <summary>
    /// Lists one Tenant for each distinct database URL among subscribers of the handled AIS type. A
    /// URL is listed only if the database can be opened and passes the VERSION-table check. The
    /// state argument is not used.
    /// </summary>
    public Tenant[] GetTenants(object state)
    {
      List<string> list = new List<string>();
      ValvivexContainer container = new ValvivexContainer();
      // ToArray takes a snapshot of the subscriber list before the loop starts, so the loop
      // iterates that copy.
      foreach (DatabaseAisInfo item in AisSubscribers.GetAisList(container.Resolve<IValvivexServerConfig2>()).ToArray())
      {
        if (MEDICUS_AIS_TYPE.Equals(item.AisType, StringComparison.OrdinalIgnoreCase))
        {
          String aisUrl;
          
          try
          {
            aisUrl = item.AisUrl.OriginalString.Trim().ToUpper();
          }
          catch (UriFormatException)
          {
            // If reading AisUrl throws UriFormatException, the raw text is taken from the
            // subscriber's XML at aisDb/aisUrl. A subscriber that has neither source is skipped.
            if (item.Doc == null)
            {
              continue;
            }
            XmlNode aisUrlNode = item.Doc.SelectSingleNode("aisDb/aisUrl");
            if (aisUrlNode == null)
            {
              continue;
            }
            aisUrl = aisUrlNode.InnerText.Trim().ToUpper();
          }

          string prefix = "FIREBIRD://";
          if (aisUrl.StartsWith(prefix))
          {
            aisUrl = aisUrl.Substring(prefix.Length).Trim();
          }

          // Duplicates and blank URLs are skipped before any connection attempt.
          if (!string.IsNullOrWhiteSpace(aisUrl) && !list.Contains(aisUrl))
          {
            using (FbConnection conn = CreateConnection(aisUrl, false))
            {
              try
              {
                // A database that cannot be opened is traced and skipped, so one unreachable
                // server does not fail the whole listing.
                conn.Open();
              }
              catch (FbException fbe)
              {
                Trace.WriteLine("Cannot open Firebird connection '" + aisUrl + "'.");
                Trace.WriteLine(fbe.ToString());
                continue;
              }
              if (IsCurrentDbMedicusDatabase(conn))
              {
                list.Add(aisUrl);
              }
            }
          }
        }
      }
      // Each surviving URL becomes a Tenant of the handled AIS type.
      return list.ConvertAll(url => new Tenant(MEDICUS_AIS_TYPE, url)).ToArray();
    }

    /// <summary>
    /// Runs the same checks as AddFile without writing anything: visit existence, optional patient
    /// existence, and that no file exists yet at the target path. The transaction is never
    /// committed, so disposing an owned one rolls it back.
    /// </summary>
    public void CheckNewFileMetadata(Tenant tenant, string repository, FileNewMetadata metadata, object state)
    {
      CheckTenant(tenant);
      CheckRepository(ref repository, "repository");
      CheckMetadata(repository, metadata);
      using (ATransaction t = new ATransaction(tenant.AisUrl, state))
      {
        if (IsEParafaRepository(repository))
        {
          if (!ExistsVisit(t, metadata.VisitID))
          {
            throw new ArgumentException("Visit ID '" + metadata.VisitID + "' does not exist in the database.", "metadata");
          }
          if (!string.IsNullOrWhiteSpace(metadata.PatientID) && !ExistsPatient(t, metadata.PatientID))
          {
            throw new ArgumentException("Patient ID '" + metadata.PatientID + "' does not exist in the database.", "metadata");
          }
          // The target path is built in the same format AddFile uses: repository, folder (today's
          // date when none is given), then the file name with the extension applied.
          string filePath = Path.Combine(repository, GetEParafaFileContentPath(metadata.DirectoryName, metadata.FileName, metadata.FileExtension));
          if (FileExists(t, filePath))
          {
            throw new FileExistsException("File '" + filePath + "' already exists on disk.");
          }
        }
        else
        {
          throw GetInvalidRepositoryException(repository, "repository");
        }
      }
    }

    /// <summary>
    /// Adds a new document with these steps in order. It takes a new ID from GEN_EDOKUMENT_ID,
    /// checks that the visit exists, and writes the content through the server functions. It then
    /// inserts the EDOKUMENT row and commits. The returned FileIdentifier holds the repository and
    /// the decimal form of the new ID.
    /// </summary>
    public FileIdentifier AddFile(Tenant tenant, string repository, FileNewMetadata metadata, Stream content, LogInfo logInfo, object state)
    {
      CheckTenant(tenant);
      CheckRepository(ref repository, "repository");
      CheckMetadata(repository, metadata);
      if (content == null)
        throw new ArgumentNullException("content");
      
      using (ATransaction t = new ATransaction(tenant.AisUrl, state))
      {
        string filename = metadata.FileName;
        int patientId;
        // An empty or non-numeric PatientID becomes null, which is stored as a NULL IDPAC.
        int? patientIdND = int.TryParse(metadata.PatientID, out patientId) ? patientId : (int?)null;
        int tagValue;
        // Tag is parsed as an int for the RANDOM column. It is kept only when a file name is
        // supplied; otherwise GetNewFilename replaces it with a value from the database.
        int? randomId = int.TryParse(metadata.Tag, out tagValue) ? tagValue : (int?)null;
        
        if (string.IsNullOrWhiteSpace(filename))
        {
          string type;
          int id;
          ParseVisitId(metadata.VisitID, out type, out id);
          // With no file name given, one is generated from the visit type and patient data, and
          // randomId is overwritten through the out parameter.
          filename = GetNewFilename(t, type, patientIdND, out randomId);
        }
        // Firebird generator increments are not undone by a rollback, so a failed AddFile still
        // uses up an ID.
        long newId = GetNewGeneratorId(t, "GEN_EDOKUMENT_ID");
        FileIdentifier res = new FileIdentifier(repository, newId.ToString());
        if (IsEParafaRepository(repository))
        {
          if (!ExistsVisit(t, metadata.VisitID))
          {
            throw new ArgumentException("Visit ID '" + metadata.VisitID + "' does not exist in the database.", "metadata");
          }
          string filePath = Path.Combine(repository, GetEParafaFileContentPath(metadata.DirectoryName, filename, metadata.FileExtension));
          string sha256;
          long length;
          // The content is written and hashed before the metadata row exists. If a later step
          // throws, an owned transaction is rolled back on dispose.
          SaveFileContent(t, filePath, content, out sha256, out length);
          AddMetadataEParafa(t, newId, metadata.VisitID, patientIdND, randomId, filePath, metadata.Creator, metadata.SignatureExpiration, metadata.SignatureState);
        }
        else
        {
          throw GetInvalidRepositoryException(repository, "repository");
        }
        // Commits only after both the file write and the row insert have succeeded; on a borrowed
        // transaction this is a no-op.
        t.Commit();
        return res;
      }
    }

    /// <summary>
    /// Updates signature metadata, content, or both for an existing document. New content is
    /// written to a temporary file next to the old one, then replaces it by delete and rename. A
    /// failed step throws, and an owned transaction is rolled back on dispose.
    /// </summary>
    public void UpdateFile(Tenant tenant, FileIdentifier file, FileUpdateMetadata metadata, Stream content, LogInfo logInfo, object state)
    {
      CheckTenant(tenant);
      if (file == null)
        throw new ArgumentNullException("file");
      if (metadata == null && content == null)
        throw new ArgumentNullException("Both metadata and content are null.");
      string repository = file.Repository;
      CheckRepository(ref repository, "file");
      using (ATransaction t = new ATransaction(tenant.AisUrl, state))
      {
        // A document without a row throws FileNotFoundException before anything is changed.
        FileMetadata oldMetadata = LoadFileMetadata(t, file) ?? throw new FileNotFoundException(string.Format(Properties.Resources.FILE_ID_0_NOT_FOUND_IN_REPOSITORY_1, file.FileID, repository));
        // CreateMetadata strips the repository from FilePath, so it is combined with the
        // repository again to get the path relative to the root.
        string oldFilePath = Path.Combine(repository, oldMetadata.FilePath);
        // Updating metadata when no row matches the ID throws FileNotFoundException. Zero affected
        // rows is the only sign of a missing row here.
        if (metadata != null && IsEParafaRepository(repository))
        {
          int id;
          ParseFileId(file.FileID, out id);
          string cmdSql = "update EDOKUMENT set VALID_TO = @VALID_TO, SIGNATURE_INFO = @SIGNATURE_INFO, TSA_INFO = @TSA_INFO where ID = @ID";
          using (FbCommand cmd = t.CreateCommand(cmdSql))
          {
            cmd.Parameters.AddWithValue("@ID", id);
            cmd.Parameters.Add("@VALID_TO", FbDbType.TimeStamp).Value = DbValue(metadata.SignatureExpiration);
            AddSignatureStateParams(cmd.Parameters, metadata.SignatureState);
            if (cmd.ExecuteNonQuery() < 1)
            {
              throw new FileNotFoundException(string.Format(Properties.Resources.FILE_ID_0_NOT_FOUND_IN_REPOSITORY_1, file.FileID, repository));
            }
          }
        }
        if (content != null)
        {
          // The temporary name keeps the original file name after a random prefix with its dot
          // removed. For example, "x.pdf" becomes "_tmp_" plus 11 random characters, then
          // "_x.pdf".
          string tmpFilename = "_tmp_" + Path.GetRandomFileName().Replace(".", "") + "_" + Path.GetFileName(oldFilePath);
          string tmpFilePath = Path.Combine(Path.GetDirectoryName(oldFilePath), tmpFilename);
          string sha256;
          long length;
          SaveFileContent(t, tmpFilePath, content, out sha256, out length);
          // When metadata is null (UpdateFileContent), the expiration and signature state passed
          // here are null. That sets VALID_TO, SIGNATURE_INFO and TSA_INFO to NULL, so a
          // content-only update clears the stored signature data.
          UpdateFileAttributes(t, file, sha256, length, metadata == null ? null : metadata.SignatureCertificateThumbprint, metadata == null ? null : metadata.SignatureExpiration, metadata == null ? null : metadata.SignatureState);
          try
          {
            // The old file is removed first and the temporary file is renamed into its place. A
            // rename that reports failure throws IOException.
            FileDelete(t, oldFilePath);
            if (!FileMove(t, tmpFilePath, oldFilePath))
              throw new IOException("Could not rename file '" + tmpFilePath + "' to '" + oldFilePath + "'.");
          }
          catch
          {
            // Cleanup only deletes the temporary file while the old file still exists. If the old
            // file is already gone, the temporary file is left in place. Cleanup errors are only
            // traced, and the original exception is rethrown.
            try
            {
              if (FileExists(t, oldFilePath))
                FileDelete(t, tmpFilePath);
            }
            catch (Exception ex)
            {
              Trace.WriteLine(ex.ToString());
            }
            throw;
          }
        }
        t.Commit();
      }
    }

    /// <summary>
    /// Rejects null arguments, then delegates to UpdateFile with no metadata.
    /// </summary>
    public void UpdateFileContent(Tenant tenant, FileIdentifier file, Stream content, LogInfo logInfo, object state)
    {
      if (tenant == null)
        throw new ArgumentNullException("tenant");
      if (file == null)
        throw new ArgumentNullException("file");
      if (content == null)
        throw new ArgumentNullException("content");
      UpdateFile(tenant, file, null, content, logInfo, state);
    }

    /// <summary>
    /// Rejects null arguments, then delegates to UpdateFile with no content and no log info.
    /// </summary>
    public void UpdateFileMetadata(Tenant tenant, FileIdentifier file, FileUpdateMetadata metadata, object state)
    {
      if (tenant == null)
        throw new ArgumentNullException("tenant");
      if (file == null)
        throw new ArgumentNullException("file");
      if (metadata == null)
        throw new ArgumentNullException("metadata");
      UpdateFile(tenant, file, metadata, null, null, state);
    }

    /// <summary>
    /// Returns a stream over the stored file, or null when the row is missing or its Length is
    /// negative. The stream owns the reader, the command and the transaction. Reading it to the end
    /// commits the transaction, and disposing it releases everything.
    /// </summary>
    public Stream LoadFileContent(Tenant tenant, FileIdentifier file, LogInfo logInfo, object state)
    {
      CheckTenant(tenant);
      if (file == null)
        throw new ArgumentNullException("file");
      Stream res = null;
      ATransaction t = null;
      FbCommand cmd = null;
      FbDataReader reader = null;
      try
      {
        t = new ATransaction(tenant.AisUrl, state);
        if (logInfo != null)
        {
          // The read is logged before the row lookup, using int.Parse, so a non-numeric FileID
          // throws FormatException. The log row lives in the same transaction and is committed
          // only through the stream's finish callback.
          LogOperation(t, file.Repository, int.Parse(file.FileID), OperationType.DocumentRead, logInfo, null);
        }
        FileMetadata metadata = LoadFileMetadata(t, file);
        if (metadata != null)
        {
          if (metadata.Length >= 0)
          {
            string filePath = Path.Combine(metadata.Repository, metadata.FilePath);
            cmd = t.CreateCommand("select A_FILELOAD(@PATH, @FILENAME) as \"DATA\" from RDB$DATABASE");
            cmd.Parameters.Add("@PATH", FbDbType.VarChar).Value = Path.GetDirectoryName(filePath);
            cmd.Parameters.Add("@FILENAME", FbDbType.VarChar).Value = Path.GetFileName(filePath);
            reader = cmd.ExecuteReader();
            // Reading to the end commits the transaction through onFinish; on a borrowed
            // transaction that commit is a no-op. If the stream is disposed before the end, an
            // owned transaction is rolled back by t.Dispose, and the log row inserted above goes
            // with it.
            res = new FbDataReaderStreamWrapper(reader, metadata.Length, new Action(t.Commit), () =>
            {
              reader.Close();
              cmd.Dispose();
              t.Dispose();
            });
          }
        }
      }
      finally
      {
        // A null res means no stream was handed out, so this method still owns the reader, command
        // and transaction and must release them. Otherwise they belong to the stream's dispose
        // callback.
        if (res == null)
        {
          if (reader != null)
            reader.Dispose();
          if (cmd != null)
            cmd.Dispose();
          if (t != null)
            t.Dispose();
        }
      }
      return res;
    }

    /// <summary>
    /// Deletes the EDOKUMENT row and then the file, and returns true. It returns false without
    /// changing anything when no row exists. The transaction is committed in both cases.
    /// </summary>
    public bool DeleteFile(Tenant tenant, FileIdentifier file, LogInfo logInfo, object state)
    {
      CheckTenant(tenant);
      if (file == null)
        throw new ArgumentNullException("file");
      bool res = false;
      using (ATransaction t = new ATransaction(tenant.AisUrl, state))
      {
        FileMetadata metadata = LoadFileMetadata(t, file);
        if (metadata != null)
        {
          string filePath = Path.Combine(metadata.Repository, metadata.FilePath);
          int id;
          ParseFileId(file.FileID, out id);
          // LoadFileMetadata returns null for any other repository, so only rows of the supported
          // repository reach this point.
          if (IsEParafaRepository(file.Repository))
          {
            string cmdSql = "DELETE FROM EDOKUMENT WHERE ID = @ID";
            using (FbCommand cmd = t.CreateCommand(cmdSql))
            {
              cmd.Parameters.AddWithValue("@ID", id);
              cmd.ExecuteNonQuery();
            }
            FileDelete(t, filePath);
            res = true;
          }
        }
        t.Commit();
      }
      return res;
    }

    /// <summary>
    /// Checks restore metadata without touching the database. The checks cover the repository name,
    /// a numeric FileID, a relative FilePath, a non-blank Creator, a well-formed VisitID and, when
    /// given, a numeric PatientID. The state argument is not used.
    /// </summary>
    public void CheckRestoreFileMetadata(Tenant tenant, FileMetadata metadata, object state)
    {
      CheckTenant(tenant);
      if (metadata == null)
        throw new ArgumentNullException("metadata");
      string repository = metadata.Repository;
      CheckRepository(ref repository, "metadata.Repository");
      if (string.IsNullOrWhiteSpace(metadata.FileID))
        throw new ArgumentNullException("metadata.FileID");
      int fileId;
      if (!int.TryParse(metadata.FileID, out fileId))
      {
        throw new ArgumentException("metadata.FileID '" + metadata.FileID + "' is not convertible to int.", "metadata.FileID");
      }
      Helpers.CheckFileRelativePath(metadata.FilePath, "metadata.FilePath");
      if (string.IsNullOrWhiteSpace(metadata.Creator))
        throw new ArgumentNullException("metadata.Creator");
      if (IsEParafaRepository(repository))
      {
        // This assignment only changes the repository name that appears in the exception message
        // below.
        repository = EPARAFA_WAREHOUSE_DIR;
        if (string.IsNullOrWhiteSpace(metadata.VisitID))
        {
          throw new ArgumentException("Metadata should contain VisitID for '" + repository + "' repository.", "metadata.VisitID");
        }
        string typeId;
        int visitId;
        ParseVisitId(metadata.VisitID, out typeId, out visitId);
        if (!string.IsNullOrWhiteSpace(metadata.PatientID))
        {
          int patientId;
          ParsePatientId(metadata.PatientID, out patientId);
        }
      }
      else
      {
        throw GetInvalidRepositoryException(repository, "repository");
      }
    }

    /// <summary>
    /// Recreates a document from backup metadata. With content, the content is written to a
    /// temporary file and must match any declared length and hash. Without content, an existing
    /// file is checked against the metadata and adopted. The row is then upserted, and the
    /// temporary file replaces the target before commit. The caller's metadata object is updated
    /// with the resulting Length, Sha256 and FileID.
    /// </summary>
    public void RestoreFile(Tenant tenant, FileMetadata metadata, Stream content, LogInfo logInfo, object state)
    {
      CheckTenant(tenant);
      if (metadata == null)
        throw new ArgumentNullException("metadata");
      // A negative metadata.Length declares a metadata-only restore, which is the only case where
      // content may be null.
      if (content == null && metadata.Length >= 0)
        throw new ArgumentNullException("content", "Content is required if metadata.Length >= 0");
      if (content != null && !content.CanRead)
        throw new ArgumentException("The stream is not readable", "content");
      string repository = metadata.Repository;
      CheckRepository(ref repository, "metadata.Repository");
      int fileId;
      ParseFileId(metadata.FileID, out fileId);
      FileIdentifier newFileId = new FileIdentifier(repository, fileId.ToString());
      // FilePath is relative to the repository, so the target path is the repository joined with
      // it.
      string oldFilePath = Path.Combine(repository, metadata.FilePath);
      string tmpFilename = "_tmp_" + Path.GetRandomFileName().Replace(".", "") + "_" + Path.GetFileName(oldFilePath);
      string tmpFilePath = Path.Combine(Path.GetDirectoryName(oldFilePath), tmpFilename);
      using (ATransaction t = new ATransaction(tenant.AisUrl, state))
      {
        if (content != null)
        {
          string sha256;
          long length;
          // The content is written and measured in the same pass. For example, a declared Length
          // of 100 with 98 bytes of content throws InvalidOperationException after the temporary
          // file has been written.
          SaveFileContent(t, tmpFilePath, content, out sha256, out length);
          if (metadata.Length >= 0 && metadata.Length != length)
            throw new InvalidOperationException(string.Format("Invalid length of the file ID='{0}' repository='{1}' path='{2}'. Declared length: {3}, content length: {4}.", metadata.FileID, repository, metadata.FilePath, metadata.Length, length));
          // The hash is checked only when one is declared, and letter case is ignored.
          if (!string.IsNullOrEmpty(metadata.Sha256) && !string.Equals(sha256, metadata.Sha256, StringComparison.OrdinalIgnoreCase))
            throw new InvalidOperationException("Invalid SHA256 hash of the file ID='" + metadata.FileID + "' repository='" + repository + "' path='" + metadata.FilePath + "'. Declared hash: '" + metadata.Sha256 + "', content hash: '" + sha256 + "'.");
          metadata.Length = length;
          metadata.Sha256 = sha256;
        }
        else
        {
          if (FileExists(t, oldFilePath))
          {
            string sha256;
            long length;
            // An existing target file must agree with any declared length and hash, and its real
            // values are then copied into the metadata. tmpFilePath is cleared so that no file is
            // moved afterwards.
            GetFileHashAndLength(t, oldFilePath, out sha256, out length);
            if (metadata.Length >= 0 && metadata.Length != length)
              throw new InvalidOperationException("Content of the file ID='" + metadata.FileID + "' repository='" + repository + "' path='" + metadata.FilePath + "' already exists with different length.");
            if (!string.IsNullOrEmpty(metadata.Sha256) && !string.Equals(sha256, metadata.Sha256, StringComparison.OrdinalIgnoreCase))
              throw new InvalidOperationException("Content of the file ID='" + metadata.FileID + "' repository='" + repository + "' path='" + metadata.FilePath + "' already exists with different SHA256 hash.");
            metadata.Length = length;
            metadata.Sha256 = sha256;
            tmpFilePath = null;
          }
          else
          {
            // With neither content nor an existing file, the document is restored as metadata only
            // and its Length is set to -1.
            metadata.Length = -1;
            tmpFilePath = null;
          }
        }
        // The row is written before the file swap. If the swap throws, an owned transaction rolls
        // the row back on dispose.
        RestoreMetadata(t, metadata);
        if (!string.IsNullOrWhiteSpace(tmpFilePath))
        {
          // Any existing target is deleted before the rename, because A_FileRename is given an
          // explicit destination.
          if (FileExists(t, oldFilePath))
            FileDelete(t, oldFilePath);
          if (!FileMove(t, tmpFilePath, oldFilePath))
            throw new IOException("Could not rename file '" + tmpFilePath + "' to '" + oldFilePath + "'.");
        }
        t.Commit();
      }
    }

    /// <summary>
    /// Returns metadata for every row that matches the filter, or for all rows when the filter is
    /// null. thumbnailSize is not used.
    /// </summary>
    public FileMetadata[] ListFileMetadata(Tenant tenant, MetadataFilter filter, int thumbnailSize, object state)
    {
      CheckTenant(tenant);
      List<FileMetadata> res = new List<FileMetadata>();
      using (ATransaction t = new ATransaction(tenant.AisUrl, state))
      {
        // The command is created with empty text so that CreateWhereClause can attach its
        // parameters to it before the final SQL is set.
        using (FbCommand cmd = t.CreateCommand(""))
        {
          string where = filter == null ? string.Empty : CreateWhereClause(filter, cmd);
          string sql = BASE_SELECT_EPARAFA;
          if (!string.IsNullOrWhiteSpace(where))
            sql += "\r\nWHERE " + where;
          cmd.CommandText = sql;
          using (FbDataReader reader = cmd.ExecuteReader())
          {
            while (reader.Read())
            {
              int fileID;
              FileMetadata metadata = CreateMetadata(reader, out fileID);
              res.Add(metadata);
            }
          }
        }
        t.Commit();
      }
      return res.ToArray();
    }

    public FileMetadata[] ListFileMetadataPaged(Tenant tenant, MetadataFilter filter, SortDescriptor[] sort, int offset, int length, out int totalLength, int thumbnailSize, object state)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Returns metadata for the given identifiers in their input order. IDs with no row are
    /// dropped, and a duplicate identifier yields a duplicate entry. Every identifier must name the
    /// supported repository.
    /// </summary>
    public FileMetadata[] ListFileMetadata(Tenant tenant, FileIdentifier[] identifiers, int thumbnailSize, object state)
    {
      CheckTenant(tenant);
      if (identifiers == null)
        throw new ArgumentNullException("identifiers");
      if (identifiers.Length < 1)
        return new FileMetadata[0];
      // All FileIDs are parsed with int.Parse before the repository check, so a non-numeric ID
      // throws FormatException first.
      int[] fileIds = Array.ConvertAll(identifiers, identifier => int.Parse(identifier.FileID));
      List<int> eparafaIds = new List<int>();
      for (int i = 0; i < identifiers.Length; i++)
      {
        FileIdentifier fi = identifiers[i];
        if (IsEParafaRepository(fi.Repository))
        {
          eparafaIds.Add(fileIds[i]);
        }
        else
        {
          throw GetInvalidRepositoryException(fi.Repository, "identifiers");
        }
      }
      Dictionary<int, FileMetadata> metadataDict = new Dictionary<int, FileMetadata>(fileIds.Length);
      using (ATransaction t = new ATransaction(tenant.AisUrl, state))
      {
        if (eparafaIds.Count > 0)
        {
          // The IDs come from ints, so they contain only digits. For example, 5 and 7 produce the
          // clause WHERE FileID IN ('5', '7').
          string idsStr = string.Join("', '", eparafaIds.ConvertAll(id => id.ToString()));
          String eparafaSql = @"
SELECT * FROM
(
  SELECT CAST('eParafa' AS VARCHAR(20)) AS REPOSITORY,
         ED.ID AS FILEID,
         ED.CAS as FILEDATE,
         ED.IDPAC as PATIENTID,
         ED.TYP,
         ED.IDREC,
         ED.TYP || '-' || ED.IDREC as VISITID,
         ED.CAS as CREATED,
         coalesce(ED.MODIFIED, ED.CAS) as MODIFIED,
         UZI.ZKRATKA as CREATOR,
         ED.FILENAME,
         ED.PATH,
         trim(coalesce(ED.PATH, '') || ED.FILENAME) as FILEPATH,
         ED.SIGNATURE_INFO,
         ED.TSA_INFO,
         NULL as SHA256,
         NULL as SIGNATURECERTIFICATETHUMBPRINT,
         ED.VALID_TO as SIGNATUREEXPIRATION,
         CASE
           /* 2 = SignedWithTimestamp */
           WHEN ED.TSA_INFO IS NOT NULL THEN 2
           /* 1 = SignedWithoutTimestamp */
           WHEN ED.SIGNATURE_INFO IS NOT NULL THEN 1
           /* 0 = NotSigned */
           /* NULL = Unknown */
           ELSE NULL
         END AS SIGNATURESTATE,
         --OCTET_LENGTH(A_FileLoad(ED.PATH, ED.FILENAME)) as ""LENGTH"",
         A_FileSize(ED.PATH, ED.FILENAME) as ""LENGTH"",
         NULL as THUMBNAIL,
         NULL as LONGTS
  FROM EDOKUMENT ED
       LEFT JOIN KAR on ED.IDPAC = KAR.IDPAC
       LEFT JOIN UZIVATEL UZI on ED.IDUZI = UZI.IDUZI
)
 WHERE FileID IN ('" + idsStr + "')";
          using (FbCommand cmd = t.CreateCommand(eparafaSql))
          {
            using (FbDataReader reader = cmd.ExecuteReader())
            {
              while (reader.Read())
              {
                int fileID;
                FileMetadata metadata = CreateMetadata(reader, out fileID);
                metadataDict[fileID] = metadata;
              }
            }
          }
        }
        t.Commit();
      }
      // The results are rebuilt by walking fileIds in input order through the dictionary, which
      // also drops IDs that had no row.
      List<FileMetadata> list = new List<FileMetadata>(identifiers.Length);
      foreach (int fileId in fileIds)
      {
        FileMetadata item;
        if (metadataDict.TryGetValue(fileId, out item))
        {
          list.Add(item);
        }
      }
      return list.ToArray();
    }

    /// <summary>
    /// Thumbnails are not stored; the call returns without doing anything.
    /// </summary>
    public void SaveThumbnail(Tenant tenant, FileIdentifier file, FileThumbnail thumbnail, object state)
    {
    }

    public LogRecord[] GetLogRecords(Tenant tenant, LogFilter filter, object state)
    {
      throw new NotSupportedException();
    }
    
    /// <summary>
    /// The repository name is compared ordinally and ignores case.
    /// </summary>
    private static bool IsEParafaRepository(string repository)
    {
      return EPARAFA_WAREHOUSE_DIR.Equals(repository, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// A database passes only if its VERSION table has both the VERSIONNUM and the CONFIG columns,
    /// which makes the count exactly 2.
    /// </summary>
    private static bool IsCurrentDbMedicusDatabase(FbConnection conn)
    {
      using (FbCommand cmd = conn.CreateCommand())
      {
        cmd.CommandText = @"
SELECT COUNT(*)
FROM RDB$RELATION_FIELDS
WHERE RDB$RELATION_NAME = 'VERSION' AND RDB$FIELD_NAME IN ('VERSIONNUM', 'CONFIG')";
        int relFieldCountOfVERSION = Convert.ToInt32(cmd.ExecuteScalar());
        return relFieldCountOfVERSION == 2;
      }
    }
    
    /// <summary>
    /// A tenant must be non-null, of the handled AIS type (compared without case), and have a
    /// non-blank AisUrl.
    /// </summary>
    private static void CheckTenant(Tenant tenant)
    {
      if (tenant == null)
        throw new ArgumentNullException("tenant");
      if (!MEDICUS_AIS_TYPE.Equals(tenant.AisType, StringComparison.OrdinalIgnoreCase))
        throw new ArgumentException("Invalid tenant AisType '" + tenant.AisType + "'.");
      if (string.IsNullOrWhiteSpace(tenant.AisUrl))
        throw new ArgumentNullException("tenant.AisUrl");
    }

    private static ArgumentException GetInvalidRepositoryException(string repository, string paramName)
    {
      return new ArgumentException("Invalid repository name '" + repository + "'. Only '" + EPARAFA_WAREHOUSE_DIR + "' is supported.", paramName);
    }

    /// <summary>
    /// Trims the repository name, checks it with Helpers, and rewrites it to the exact spelling of
    /// EPARAFA_WAREHOUSE_DIR. For example, " EPARAFA " passed by ref comes back as the constant,
    /// and any other name throws ArgumentException.
    /// </summary>
    private static void CheckRepository(ref string repository, string paramName)
    {
      // The trimmed value is assigned inside the condition, so the caller's variable is trimmed
      // even when the name is later rejected.
      if (repository == null || (repository = repository.Trim()) == string.Empty)
        throw new ArgumentNullException(paramName);
      Helpers.CheckRepositoryName(repository, paramName);
      if (IsEParafaRepository(repository))
        repository = EPARAFA_WAREHOUSE_DIR;
      else
        throw GetInvalidRepositoryException(repository, paramName);
    }

    /// <summary>
    /// Checks new-file metadata in this order: creator, extension, optional folder and file name,
    /// then a well-formed visit ID and an optional numeric patient ID. It only parses; ExistsVisit
    /// and ExistsPatient do the database checks.
    /// </summary>
    private static void CheckMetadata(string repository, FileNewMetadata metadata)
    {
      if (metadata == null)
        throw new ArgumentNullException("metadata");
      if (string.IsNullOrWhiteSpace(metadata.Creator))
        throw new ArgumentNullException("metadata.Creator");
      if (string.IsNullOrWhiteSpace(metadata.FileExtension))
        throw new ArgumentNullException("metadata.FileExtension");
      if (!IsValidExtension(metadata.FileExtension))
      {
        throw new ArgumentException("Metadata FileExtension '" + metadata.FileExtension + "' has invalid format.", "metadata.FileExtension");
      }
      if (!string.IsNullOrEmpty(metadata.DirectoryName) && !IsValidDirectoryName(metadata.DirectoryName))
      {
        throw new ArgumentException("Metadata DirectoryName '" + metadata.DirectoryName + "' has invalid format.", "metadata.DirectoryName");
      }
      if (!string.IsNullOrEmpty(metadata.FileName) && !IsValidFileName(metadata.FileName))
      {
        throw new ArgumentException("Metadata FileName '" + metadata.FileName + "' has invalid format.", "metadata.FileName");
      }
      if (IsEParafaRepository(repository))
      {
        repository = EPARAFA_WAREHOUSE_DIR;
        if (string.IsNullOrWhiteSpace(metadata.VisitID))
        {
          throw new ArgumentException("Metadata should contain VisitID for '" + repository + "' repository.", "metadata");
        }
        string typeId;
        int visitId;
        ParseVisitId(metadata.VisitID, out typeId, out visitId);
        if (!string.IsNullOrWhiteSpace(metadata.PatientID))
        {
          int patientId;
          ParsePatientId(metadata.PatientID, out patientId);
        }
      }
      else
      {
        throw GetInvalidRepositoryException(repository, "repository");
      }
    }

    /// <summary>
    /// The folder may span several levels joined by the platform separator. Each level must be
    /// non-empty and not made only of dots or spaces. The name as a whole may not start or end with
    /// a space or a dot.
    /// </summary>
    private static bool IsValidDirectoryName(string directory)
    {
      // Path restrictions from: http://msdn.microsoft.com/en-us/library/windows/desktop/aa365247(v=vs.85).aspx
      // and additional missing restrictions for directory names
      if (string.IsNullOrWhiteSpace(directory))
        return false;
      if (directory.StartsWith(" ") || directory.StartsWith(".") || directory.EndsWith(" ") || directory.EndsWith("."))
        return false;
      char[] invalidChars = Path.GetInvalidFileNameChars();
      int i = -1;
      // Searches for invalid file-name characters and skips past each platform directory
      // separator. For "abc\def" the search finds the '\' at index 3, resumes at 4 and ends at -1,
      // so the name is valid; "a\b?" stops at the '?'.
      do
      {
        if (i >= directory.Length)
          break;
        i = directory.IndexOfAny(invalidChars, i + 1);
      } while (i >= 0 && directory[i] == Path.DirectorySeparatorChar);
      if (i >= 0)
        return false;
      // Splitting on the separator rejects empty levels such as "a\\b" as well as levels like
      // "..", which are trimmed down to nothing.
      foreach (string segment in directory.Split(Path.DirectorySeparatorChar))
      {
        if (segment.Trim('.', ' ').Length == 0)
          return false;
      }
      return true;
    }

    /// <summary>
    /// A plain file name with no directory part: it may not start or end with a space or a dot, or
    /// contain any invalid file-name character.
    /// </summary>
    private static bool IsValidFileName(string file)
    {
      // Path restrictions from: http://msdn.microsoft.com/en-us/library/windows/desktop/aa365247(v=vs.85).aspx
      if (string.IsNullOrWhiteSpace(file))
        return false;
      if (file.StartsWith(" ") || file.StartsWith(".") || file.EndsWith(" ") || file.EndsWith("."))
        return false;
      return file.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
    }

    /// <summary>
    /// The extension must be given without its dot: "pdf" passes, while ".pdf" and "tar.gz" are
    /// rejected.
    /// </summary>
    private static bool IsValidExtension(string ext)
    {
      if (string.IsNullOrWhiteSpace(ext))
        return false;
      if (ext.StartsWith(" ") || ext.EndsWith(" "))
        return false;
      if (ext.Contains("."))
        return false;
      return ext.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
    }

    private static FbConnection CreateConnection(string aisUrl, bool pooling)
    {
      Match mt = Regex.Match(aisUrl, @"^(firebird://)?(?<host>[^/:]+)(/(?<port>\d+))?:(?<db>.+)", RegexOptions.IgnoreCase);
      if (!mt.Success)
      {
        throw new ArgumentException("Invalid AIS URL '" + aisUrl + "'.");
      }
      FbConnectionStringBuilder bld = new FbConnectionStringBuilder
      {
        Pooling = pooling,
        DataSource = mt.Result("${host}"),
        Database = mt.Result("${db}"),
        UserID = FB_USERNAME,
        Password = FB_PASSWORD
      };
      string port = mt.Result("${port}");
      // An unmatched port group makes Result return an empty string, so only a captured group of
      // digits reaches int.Parse.
      if (port != null && !string.IsNullOrEmpty(port))
      {
        bld.Port = int.Parse(port);
      }
      return new FbConnection(bld.ConnectionString);
    }

    /// <summary>
    /// Streams content into a server-side file in 64 KiB chunks while hashing it with a
    /// CryptoStream. The first chunk is written with A_FileSave, even when it is empty, which
    /// creates an empty file. Later chunks are added with A_FileAppend. For 150000 bytes read in
    /// full chunks that means a save of 65536 followed by appends of 65536 and 18928, giving length
    /// 150000. Disposing the CryptoStream also disposes the caller's content stream.
    /// </summary>
    private static void SaveFileContent(ATransaction t, string filePath, Stream content, out string sha256, out long length)
    {
      length = 0;
      using (SHA256 sha = SHA256.Create())
      {
        using (CryptoStream cs = new CryptoStream(content, sha, CryptoStreamMode.Read))
        {
          int buffSize = 65536;
          byte[] buffer = new byte[buffSize];
          int bytesRead = cs.Read(buffer, 0, buffer.Length);
          // Each chunk is copied into an array of exactly the bytes read, so a short read does not
          // send the buffer's leftover bytes.
          byte[] data = new byte[bytesRead];
          Array.Copy(buffer, data, data.Length);
          int res = 0;
          using (FbCommand cmdSave = t.CreateCommand("select A_FileSave(@PATH, @FILENAME, CAST(@DATA AS BLOB)) as \"RESULT\" from RDB$DATABASE"))
          {
            cmdSave.Parameters.Add("@PATH", FbDbType.VarChar).Value = Path.GetDirectoryName(filePath);
            cmdSave.Parameters.Add("@FILENAME", FbDbType.VarChar).Value = Path.GetFileName(filePath);
            cmdSave.Parameters.Add("@DATA", FbDbType.Binary).Value = data;
            res = (int)cmdSave.ExecuteScalar();
            if (res == 0)
              throw new IOException("Could not save file '" + filePath + "'.");
            length += bytesRead;
          }
          // A server call that returns 0 throws an IOException. length counts only the bytes the
          // server accepted.
          if (bytesRead > 0 && res != 0)
          {
            // One append command is reused for every remaining chunk; only its @DATA value changes
            // between calls.
            using (FbCommand cmdAppend = t.CreateCommand("select A_FileAppend(@PATH, @FILENAME, CAST(@DATA AS BLOB)) as \"RESULT\" from RDB$DATABASE"))
            {
              cmdAppend.Parameters.Add("@PATH", FbDbType.VarChar).Value = Path.GetDirectoryName(filePath);
              cmdAppend.Parameters.Add("@FILENAME", FbDbType.VarChar).Value = Path.GetFileName(filePath);
              cmdAppend.Parameters.Add("@DATA", FbDbType.Binary);
              while ((bytesRead = cs.Read(buffer, 0, buffer.Length)) > 0 && res != 0)
              {
                data = new byte[bytesRead];
                Array.Copy(buffer, data, data.Length);
                cmdAppend.Parameters["@DATA"].Value = data;
                res = (int)cmdAppend.ExecuteScalar();
                if (res == 0)
                  throw new IOException("Could not append to file '" + filePath + "'.");
                length += bytesRead;
              }
            }
          }
        }
        // The hash is complete here because the loop read the CryptoStream until it returned 0,
        // which finishes the transform.
        sha256 = Helpers.ToHexString(sha.Hash);
      }
    }

    /// <summary>
    /// Returns the database server's current timestamp, not the local clock that GetNewFilename and
    /// GetEParafaFileContentPath use for dates.
    /// </summary>
    private static DateTime GetServerDateTime(ATransaction t)
    {
      using (FbCommand cmd = t.CreateCommand("SELECT CAST('NOW' AS TIMESTAMP) FROM RDB$DATABASE"))
      {
        return (DateTime)cmd.ExecuteScalar();
      }
    }
    
    /// <summary>
    /// The generator name is spliced into the SQL text, so only fixed generator names are passed to
    /// it. Each call advances the generator by 1 and returns the new value.
    /// </summary>
    internal static long GetNewGeneratorId(ATransaction t, string gen)
    {
      if (string.IsNullOrWhiteSpace(gen))
        throw new ArgumentNullException("gen");
      using (FbCommand cmd = t.CreateCommand("SELECT GEN_ID(" + gen + ", 1) FROM RDB$DATABASE"))
      {
        return (long)cmd.ExecuteScalar();
      }
    }

    /// <summary>
    /// Maps a signature state to the two columns the selects later decode. Null or NotSigned sets
    /// both columns to NULL and reads back as an unknown state. Any other state stores fixed text
    /// in SIGNATURE_INFO. Only SignedWithTimestamp also sets TSA_INFO, so every other signed state
    /// reads back as SignedWithoutTimestamp.
    /// </summary>
    internal static void AddSignatureStateParams(FbParameterCollection paramCollection, FileSignatureState? signatureState)
    {
      if (!signatureState.HasValue || signatureState.Value == FileSignatureState.NotSigned)
      {
        paramCollection.AddWithValue("@SIGNATURE_INFO", DBNull.Value);
        paramCollection.AddWithValue("@TSA_INFO", DBNull.Value);
      }
      else
      {
        paramCollection.AddWithValue("@SIGNATURE_INFO", "Elektronicky podepsal(a):");
        paramCollection.AddWithValue("@TSA_INFO", signatureState.Value == FileSignatureState.SignedWithTimestamp ? "TS:" : (object)DBNull.Value);
      }
    }

    /// <summary>
    /// Adds a trailing separator so that the SQL concatenation PATH || FILENAME gives a full
    /// relative path. The alternative separator is used if the path already contains one. For
    /// example, "a/b" becomes "a/b/", while a blank path or one that already ends in a separator is
    /// returned unchanged.
    /// </summary>
    private static string AppendPathSeparator(string path)
    {
      string res = path;
      string sep = Path.DirectorySeparatorChar.ToString();
      string altSep = Path.AltDirectorySeparatorChar.ToString();
      if (!string.IsNullOrWhiteSpace(path) && !path.EndsWith(sep) && !path.EndsWith(altSep))
      {
        if (path.Contains(altSep))
          res += altSep;
        else
          res += sep;
      }
      return res;
    }

    /// <summary>
    /// Inserts the EDOKUMENT row for a new file. PATH holds the content's directory with a trailing
    /// separator and FILENAME holds its name, so the FILEPATH column in the selects rebuilds the
    /// full relative path.
    /// </summary>
    private static void AddMetadataEParafa(ATransaction t, long fileId, string visitId, int? patientId, int? randomId, string contentPath, string creator, DateTime? signatureExpiration, FileSignatureState? signatureState)
    {
      string visitType;
      int visitRecordId;
      ParseVisitId(visitId, out visitType, out visitRecordId);

      const string eParafaFields = @"insert into EDOKUMENT (ID, TYP, CAS, FILENAME, PATH, IDREC, IDPRAC, IDODD, IDPAC, SIGNATURE_INFO, TSA_INFO, RANDOM, VALID_TO, IDUZI) values (@ID, @TYP, @CAS, @FILENAME, @PATH, @IDREC, @IDPRAC, @IDODD, @IDPAC, @SIGNATURE_INFO, @TSA_INFO, @RANDOM, @VALID_TO, (SELECT IDUZI FROM UZIVATEL WHERE ZKRATKA = @UZI))";
      using (FbCommand cmd = t.CreateCommand(eParafaFields))
      {
        cmd.Parameters.AddWithValue("@ID", fileId);
        cmd.Parameters.AddWithValue("@TYP", visitType);
        // CAS takes the database server's time, so the stored creation time can differ from the
        // local date used in the folder and file names.
        cmd.Parameters.AddWithValue("@CAS", GetServerDateTime(t));
        cmd.Parameters.AddWithValue("@FILENAME", Path.GetFileName(contentPath));
        cmd.Parameters.AddWithValue("@PATH", AppendPathSeparator(Path.GetDirectoryName(contentPath)));
        cmd.Parameters.AddWithValue("@IDREC", visitRecordId);
        cmd.Parameters.AddWithValue("@IDPRAC", DBNull.Value);
        cmd.Parameters.AddWithValue("@IDODD", DBNull.Value);
        cmd.Parameters.AddWithValue("@IDPAC", patientId.HasValue ? (object)patientId.Value : DBNull.Value);
        AddSignatureStateParams(cmd.Parameters, signatureState);
        cmd.Parameters.AddWithValue("@RANDOM", randomId.HasValue ? (object)randomId.Value : DBNull.Value);
        cmd.Parameters.Add("@VALID_TO", FbDbType.TimeStamp).Value = DbValue(signatureExpiration);
        // Only creators of one to three characters are looked up as a user abbreviation. Any other
        // value sends NULL, and the subselect then matches no user, so IDUZI is stored as NULL.
        cmd.Parameters.AddWithValue("@UZI", !string.IsNullOrWhiteSpace(creator) && creator.Length <= 3 ? (object)creator : DBNull.Value);

        cmd.ExecuteNonQuery();
      }
    }
    
    /// <summary>
    /// Maps a visit-type prefix, compared without case, to the table that holds those visits. Four
    /// prefixes share the HOSPITALIZACE table, and an unknown prefix throws ArgumentException.
    /// </summary>
    private static string GetTableName(string type)
    {
      switch (type.ToUpperInvariant())
      {
        case "DEK":   return "DEKURS";
        case "LZ":    return "LEKZPRAVY";
        case "AN":    return "ANAMNEZA";
        case "EP":    return "EPIKRIZA";
        case "PRI":
        case "PRO":
        case "PS":
        case "PZ":    return "HOSPITALIZACE";
        case "RL":    return "OSE_LEKLIST";
        case "HZ":    return "HOSP_ZPRAVY";
        case "REH":   return "REHPEC";
        case "HLS":   return "OSE_HLASENI";
        case "FIL":   return "FILES";
        default:
          throw new ArgumentException("Unknown document type '" + type + "'.", "GetTableName");
      }
    }

    /// <summary>
    /// The visit ID is first parsed, which throws on a bad format, and its type is mapped to a
    /// table name. The table name is always one of the fixed values from GetTableName, which is why
    /// it can be concatenated into the SQL.
    /// </summary>
    private static bool ExistsVisit(ATransaction t, string visitId)
    {
      int nVisitId;
      string sVisitType;
      ParseVisitId(visitId, out sVisitType, out nVisitId);
      string visitTable = GetTableName(sVisitType);
      using (FbCommand cmd = t.CreateCommand("SELECT ID FROM " + visitTable + " WHERE ID = @ID"))
      {
        cmd.Parameters.AddWithValue("@ID", nVisitId);
        object val = cmd.ExecuteScalar();
        // ExecuteScalar returns null when no row matches, so only a found integer ID counts as
        // existing.
        return val is int;
      }
    }

    /// <summary>
    /// A non-numeric patient ID throws from ParsePatientId instead of returning false.
    /// </summary>
    private static bool ExistsPatient(ATransaction t, string patientId)
    {
      int nPatientId;
      ParsePatientId(patientId, out nPatientId);
      using (FbCommand cmd = t.CreateCommand("SELECT IDPAC FROM KAR WHERE IDPAC = @ID"))
      {
        cmd.Parameters.AddWithValue("@ID", nPatientId);
        object val = cmd.ExecuteScalar();
        return val is int;
      }
    }

    /// <summary>
    /// Used by the restore path to choose between updating an existing row and inserting a new one.
    /// </summary>
    private static bool ExistsMetadata(ATransaction t, string fileId)
    {
      int nDocId;
      ParseFileId(fileId, out nDocId);
      using (FbCommand cmd = t.CreateCommand("SELECT ID FROM EDOKUMENT WHERE ID = @ID"))
      {
        cmd.Parameters.AddWithValue("@ID", nDocId);
        object val = cmd.ExecuteScalar();
        return val is int;
      }
    }

    /// <summary>
    /// Builds a file name from today's local date, the patient ID, the patient's KAR fields, the
    /// visit type and a six-digit random number. Without a patient the middle fields are empty,
    /// giving yyyyMMdd_____DEK_000042 for type DEK and random value 42.
    /// </summary>
    private static string GetNewFilename(ATransaction t, string type, int? patientId, out int? randomId)
    {
      string surname = string.Empty;
      string name = string.Empty;
      string pid = string.Empty;
      randomId = null;
      if (patientId.HasValue)
      {
        using (FbCommand cmd = t.CreateCommand("select PRIJMENI, JMENO, RODCIS from KAR where IDPAC = @IDPAC"))
        {
          cmd.Parameters.AddWithValue("@IDPAC", patientId);
          using (FbDataReader dr = cmd.ExecuteReader())
          {
            // A patient ID with no KAR row leaves the three text fields empty, and database nulls
            // become null, which string.Format prints as empty.
            if (dr.Read())
            {
              surname = dr["PRIJMENI"] as string;
              name = dr["JMENO"] as string;
              pid = dr["RODCIS"] as string;
            }
          }
        }
      }
      // The random value comes from the GET_EDOKUMENT_RAND procedure, which receives the patient
      // ID or NULL. It also goes back to the caller for the RANDOM column.
      using (FbCommand cmdRandom = t.CreateCommand("select RESULT from GET_EDOKUMENT_RAND(null, @IDPAC)"))
      {
        cmdRandom.Parameters.AddWithValue("@IDPAC", patientId.HasValue ? (object)patientId.Value : DBNull.Value);
        randomId = (int?)cmdRandom.ExecuteScalar();
      }
      string filename = string.Format("{0}_{1}_{2}_{3}_{4}_{5}_{6}", DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture), patientId, pid, surname, name, type, (randomId.HasValue ? randomId.Value : 0).ToString("D6"));
      // Every invalid file-name character becomes '-'. For example, a surname "A/B" comes out as
      // "A-B" in the name.
      return string.Join("-", filename.Split(Path.GetInvalidFileNameChars()));
    }

    /// <summary>
    /// Joins a folder and a file name and forces the extension. A blank folder becomes today's
    /// local date as yyyyMMdd. Path.ChangeExtension replaces any existing extension, so "a.txt"
    /// with "pdf" becomes "a.pdf". A blank file name throws.
    /// </summary>
    private static string GetEParafaFileContentPath(string directory, string filename, string extension)
    {
      if (string.IsNullOrWhiteSpace(directory))
      {
        directory = DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
      }
      if (string.IsNullOrWhiteSpace(filename))
        throw new ArgumentNullException("filename");
      if (!string.IsNullOrWhiteSpace(extension))
        filename = Path.ChangeExtension(filename, extension);
      return Path.Combine(directory, filename);
    }

    /// <summary>
    /// Maps one row of the shared select into FileMetadata. A null Length becomes -1, and
    /// SignatureState 1 or 2 is cast to the enum while NULL stays null. The selects return LONGTS
    /// as NULL, so Tag stays null for them.
    /// </summary>
    private static FileMetadata CreateMetadata(IDataRecord dr, out int fileID)
    {
      fileID = (int)dr["FileID"];
      string repo = (string)dr["Repository"];
      string path = (string)dr["FilePath"];
      string[] parts = path.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
      // The leading repository folder is removed, so FilePath is relative to the repository. For
      // example, "<repo>\d\x.pdf" becomes "d\x.pdf", and callers combine it with the repository
      // again.
      if (parts.Length > 0 && parts[0].Equals(repo, StringComparison.OrdinalIgnoreCase))
      {
        path = Path.Combine(parts.Skip(1).ToArray());
      }

      return new FileMetadata
      {
        Repository = repo,
        FileID = fileID.ToString(),
        FilePath = path,
        FileDate = dr["FileDate"] is DateTime ? (DateTime?)dr["FileDate"] : null,
        PatientID = dr["PatientID"] is int ? ((int)dr["PatientID"]).ToString() : null,
        VisitID = dr["VisitID"] as string,
        Modified = (DateTime)dr["Modified"],
        Created = (DateTime)dr["Created"],
        Creator = dr["Creator"] as string,
        Sha256 = dr["SHA256"] as string,
        SignatureCertificateThumbprint = dr["SignatureCertificateThumbprint"] as string,
        SignatureExpiration = dr["SignatureExpiration"] as DateTime?,
        SignatureState = dr["SignatureState"] is int ? (FileSignatureState)(int)dr["SignatureState"] : (FileSignatureState?)null,
        Length = dr["Length"] is long ? (long)dr["Length"] : -1,
        Thumbnail = null,
        Tag = dr["LongTS"] is long ? string.Format(CultureInfo.InvariantCulture, "TS={0}", (long)dr["LongTS"]) : null
      };
    }

    /// <summary>
    /// Returns metadata for one document. It returns null when the repository is not the supported
    /// one or no row has that ID. A non-numeric FileID throws FormatException from int.Parse.
    /// </summary>
    private static FileMetadata LoadFileMetadata(ATransaction t, FileIdentifier file)
    {
      FileMetadata res = null;
      // The inner select is wrapped in a derived table so the WHERE can filter on its alias
      // FileID.
      const string baseSelect = @"
SELECT * FROM
(
  SELECT CAST('eParafa' AS VARCHAR(20)) AS REPOSITORY,
         ED.ID AS FILEID,
         ED.CAS as FILEDATE,
         ED.IDPAC as PATIENTID,
         ED.TYP,
         ED.IDREC,
         ED.TYP || '-' || ED.IDREC as VISITID,
         ED.CAS as CREATED,
         coalesce(ED.MODIFIED, ED.CAS) as MODIFIED,
         UZI.ZKRATKA as CREATOR,
         ED.FILENAME,
         ED.PATH,
         trim(coalesce(ED.PATH, '') || ED.FILENAME) as FILEPATH,
         ED.SIGNATURE_INFO,
         ED.TSA_INFO,
         NULL as SHA256,
         NULL as SIGNATURECERTIFICATETHUMBPRINT,
         ED.VALID_TO as SIGNATUREEXPIRATION,
         CASE
           /* 2 = SignedWithTimestamp */
           WHEN ED.TSA_INFO IS NOT NULL THEN 2
           /* 1 = SignedWithoutTimestamp */
           WHEN ED.SIGNATURE_INFO IS NOT NULL THEN 1
           /* 0 = NotSigned */
           /* NULL = Unknown */
           ELSE NULL
         END AS SIGNATURESTATE,
         --OCTET_LENGTH(A_FileLoad(ED.PATH, ED.FILENAME)) as ""LENGTH"",
         A_FileSize(ED.PATH, ED.FILENAME) as ""LENGTH"",
         NULL as THUMBNAIL,
         NULL as LONGTS
  FROM EDOKUMENT ED
       LEFT JOIN KAR on ED.IDPAC = KAR.IDPAC
       LEFT JOIN UZIVATEL UZI on ED.IDUZI = UZI.IDUZI
)
 WHERE FileID = @ID";
      if (IsEParafaRepository(file.Repository))
      {
        using (FbCommand cmd = t.CreateCommand(baseSelect))
        {
          cmd.Parameters.AddWithValue("@ID", int.Parse(file.FileID));
          using (FbDataReader reader = cmd.ExecuteReader())
          {
            if (reader.Read())
            {
              int fileID;
              res = CreateMetadata(reader, out fileID);
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Asks the server for the file size. Only a positive size triggers a full read through the
    /// stream wrapper to compute the SHA-256. A size of 0 leaves sha256 null, and no row leaves
    /// length at -1.
    /// </summary>
    private static void GetFileHashAndLength(ATransaction t, string filePath, out string sha256, out long length)
    {
      sha256 = null;
      length = -1;
      using (FbCommand cmd = t.CreateCommand("select A_FileSize(@PATH, @FILENAME) as \"LENGTH\" from RDB$DATABASE"))
      {
        cmd.Parameters.AddWithValue("@PATH", Path.GetDirectoryName(filePath));
        cmd.Parameters.AddWithValue("@FILENAME", Path.GetFileName(filePath));
        using (FbDataReader reader = cmd.ExecuteReader())
        {
          while (reader.Read())
          {
            length = (long)reader["LENGTH"];
          }
        }
      }
      // Zero or unknown sizes skip the content read entirely.
      if (length > 0)
      {
        using (FbCommand cmd = t.CreateCommand("select A_FILELOAD(@PATH, @FILENAME) as \"DATA\" from RDB$DATABASE"))
        {
          cmd.Parameters.AddWithValue("@PATH", Path.GetDirectoryName(filePath));
          cmd.Parameters.AddWithValue("@FILENAME", Path.GetFileName(filePath));
          FbDataReader reader = cmd.ExecuteReader();
          Stream content = new FbDataReaderStreamWrapper(reader, length, null, null);
          sha256 = Helpers.ToHexString(SHA256.Create().ComputeHash(content));
          reader.Close();
        }
      }
    }

    /// <summary>
    /// Rewrites only VALID_TO, SIGNATURE_INFO and TSA_INFO of an existing row, and only for the
    /// supported repository. Passing null expiration and state sets all three columns to NULL.
    /// </summary>
    private void UpdateFileAttributes(ATransaction t, FileIdentifier file, string sha256, long length, string signatureCertificateThumbprint, DateTime? signatureExpiration, FileSignatureState? signatureState)
    {
      if (IsEParafaRepository(file.Repository))
      {
        int id;
        ParseFileId(file.FileID, out id);
        const string sqlUpdate = "update EDOKUMENT set VALID_TO = @VALID_TO, SIGNATURE_INFO = @SIGNATURE_INFO, TSA_INFO = @TSA_INFO where ID = @ID";
        using (FbCommand cmd = t.CreateCommand(sqlUpdate))
        {
          cmd.Parameters.AddWithValue("@ID", id);
          cmd.Parameters.Add("@VALID_TO", FbDbType.TimeStamp).Value = DbValue(signatureExpiration);
          AddSignatureStateParams(cmd.Parameters, signatureState);
          cmd.ExecuteNonQuery();
        }
      }
    }

    /// <summary>
    /// Splits a visit ID at the first separator into a type and a numeric record ID. "DEK-123"
    /// gives DEK and 123, while "-123" collapses to one part because empty entries are removed, and
    /// throws.
    /// </summary>
    private static void ParseVisitId(string visitId, out string type, out int id)
    {
      string[] parts = visitId.Split(new[] { VISIT_ID_SEPARATOR }, 2, StringSplitOptions.RemoveEmptyEntries);
      if (parts.Length == 2)
      {
        type = parts[0];
        if (!string.IsNullOrWhiteSpace(type) && int.TryParse(parts[1], out id))
        {
          return;
        }
      }
      throw new ArgumentException("Visit ID '" + visitId + "' has incorrect format.", "ParseVisitId");
    }

    /// <summary>
    /// Any value that int.TryParse rejects, including null or blank, throws ArgumentException.
    /// </summary>
    private static void ParsePatientId(string patientId, out int id)
    {
      if (!int.TryParse(patientId, out id))
      {
        throw new ArgumentException("Patient ID '" + patientId + "' has incorrect format.", "ParsePatientId");
      }
    }

    /// <summary>
    /// Any value that int.TryParse rejects, including null or blank, throws ArgumentException.
    /// </summary>
    private static void ParseFileId(string fileId, out int id)
    {
      if (!int.TryParse(fileId, out id))
      {
        throw new ArgumentException("File ID '" + fileId + "' has incorrect format.", "ParseFileId");
      }
    }
    
    /// <summary>
    /// Only document reads are logged, as an EDOKUMENT_LOG row holding the document ID. Any other
    /// operation throws ArgumentException.
    /// </summary>
    private static void LogOperation(ATransaction t, string repository, int fileId, OperationType operation, LogInfo logInfo, string parameters)
    {
      if (operation == OperationType.DocumentRead)
      {
        using (FbCommand cmd = t.CreateCommand("insert into EDOKUMENT_LOG (DOCID) values (@DOCID)"))
        {
          cmd.Parameters.AddWithValue("@DOCID", fileId);
          cmd.ExecuteNonQuery();
        }
      }
      else
        throw new ArgumentException("Unsupported logging operation 'operation'");
    }
    
    /// <summary>
    /// The shared select used by the listing, with every column given the alias that CreateMetadata
    /// and CreateWhereClause expect. The derived table lets an appended WHERE refer to aliases such
    /// as Modified or "LENGTH". SIGNATURESTATE is decoded from the two signature columns.
    /// </summary>
    private const string BASE_SELECT_EPARAFA = @"
SELECT * FROM
(
  SELECT CAST('eParafa' AS VARCHAR(20)) AS REPOSITORY,
         ED.ID AS FILEID,
         ED.CAS as FILEDATE,
         ED.IDPAC as PATIENTID,
         ED.TYP,
         ED.IDREC,
         ED.TYP || '-' || ED.IDREC as VISITID,
         ED.CAS as CREATED,
         coalesce(ED.MODIFIED, ED.CAS) as MODIFIED,
         UZI.ZKRATKA as CREATOR,
         ED.FILENAME,
         ED.PATH,
         trim(coalesce(ED.PATH, '') || ED.FILENAME) as FILEPATH,
         ED.SIGNATURE_INFO,
         ED.TSA_INFO,
         NULL as SHA256,
         NULL as SIGNATURECERTIFICATETHUMBPRINT,
         ED.VALID_TO as SIGNATUREEXPIRATION,
         CASE
           /* 2 = SignedWithTimestamp */
           WHEN ED.TSA_INFO IS NOT NULL THEN 2
           /* 1 = SignedWithoutTimestamp */
           WHEN ED.SIGNATURE_INFO IS NOT NULL THEN 1
           /* 0 = NotSigned */
           /* NULL = Unknown */
           ELSE NULL
         END AS SIGNATURESTATE,
         --OCTET_LENGTH(A_FileLoad(ED.PATH, ED.FILENAME)) as ""LENGTH"",
         A_FileSize(ED.PATH, ED.FILENAME) as ""LENGTH"",
         NULL as THUMBNAIL,
         NULL as LONGTS
  FROM EDOKUMENT ED
       LEFT JOIN KAR on ED.IDPAC = KAR.IDPAC
       LEFT JOIN UZIVATEL UZI on ED.IDUZI = UZI.IDUZI
)
";

    /// <summary>
    /// Builds an AND-joined condition list from the filter and adds a matching parameter to cmd for
    /// each condition. Conditions use the select's aliases, and date ranges include the From value
    /// but exclude the To value. An empty filter returns an empty string.
    /// </summary>
    private static string CreateWhereClause(MetadataFilter filter, FbCommand cmd)
    {
      if (filter == null)
        throw new ArgumentNullException("filter");
      if (cmd == null)
        throw new ArgumentNullException("cmd");
      StringBuilder res = new StringBuilder();
      if (!string.IsNullOrEmpty(filter.Repository))
      {
        if (res.Length > 0) res.Append(" AND ");
        res.AppendLine("Repository = @Repository");
        cmd.Parameters.AddWithValue("@Repository", filter.Repository);
      }
      if (!string.IsNullOrEmpty(filter.FileID))
      {
        if (res.Length > 0) res.Append(" AND ");
        res.AppendLine("FileID = @FileID");
        int fileId;
        // A non-numeric FileID filter compares against 0 instead of throwing; the PatientID filter
        // below does the same.
        cmd.Parameters.AddWithValue("@FileID", int.TryParse(filter.FileID, out fileId) ? fileId : 0);
      }
      if (filter.FileDateFrom != null)
      {
        if (res.Length > 0) res.Append(" AND ");
        res.AppendLine("FileDate >= @FileDateFrom");
        cmd.Parameters.AddWithValue("@FileDateFrom", filter.FileDateFrom.Value);
      }
      if (filter.FileDateTo != null)
      {
        if (res.Length > 0) res.Append(" AND ");
        res.AppendLine("FileDate < @FileDateTo");
        cmd.Parameters.AddWithValue("@FileDateTo", filter.FileDateTo.Value);
      }
      if (!string.IsNullOrEmpty(filter.PatientID))
      {
        if (res.Length > 0) res.Append(" AND ");
        res.AppendLine("PatientID = @PatientID");
        int patientId;
        cmd.Parameters.AddWithValue("@PatientID", int.TryParse(filter.PatientID, out patientId) ? patientId : 0);
      }
      if (!string.IsNullOrEmpty(filter.VisitID))
      {
        if (res.Length > 0) res.Append(" AND ");
        string type;
        int id;
        // A malformed visit filter throws from ParseVisitId. A valid one filters on the TYP and
        // IDREC columns, not on the combined VISITID.
        ParseVisitId(filter.VisitID, out type, out id);
        res.AppendLine("IDREC = @IDREC AND TYP = @TYP");
        cmd.Parameters.AddWithValue("@IDREC", id);
        cmd.Parameters.AddWithValue("@TYP", type);
      }
      if (filter.ModifiedFrom != null)
      {
        if (res.Length > 0) res.Append(" AND ");
        res.AppendLine("Modified >= @ModifiedFrom");
        cmd.Parameters.AddWithValue("@ModifiedFrom", filter.ModifiedFrom.Value);
      }
      if (filter.ModifiedTo != null)
      {
        if (res.Length > 0) res.Append(" AND ");
        res.AppendLine("Modified < @ModifiedTo");
        cmd.Parameters.AddWithValue("@ModifiedTo", filter.ModifiedTo.Value);
      }
      if (filter.CreatedFrom != null)
      {
        if (res.Length > 0) res.Append(" AND ");
        res.AppendLine("Created >= @CreatedFrom");
        cmd.Parameters.AddWithValue("@CreatedFrom", filter.CreatedFrom.Value);
      }
      if (filter.CreatedTo != null)
      {
        if (res.Length > 0) res.Append(" AND ");
        res.AppendLine("Created < @CreatedTo");
        cmd.Parameters.AddWithValue("@CreatedTo", filter.CreatedTo.Value);
      }
      if (!string.IsNullOrEmpty(filter.Creator))
      {
        if (res.Length > 0) res.Append(" AND ");
        res.AppendLine("Creator = @Creator");
        cmd.Parameters.AddWithValue("@Creator", filter.Creator);
      }
      if (!string.IsNullOrEmpty(filter.SignatureCertificateThumbprint))
      {
        if (res.Length > 0) res.Append(" AND ");
        res.AppendLine("SignatureCertificateThumbprint = @SignatureCertificateThumbprint");
        cmd.Parameters.AddWithValue("@SignatureCertificateThumbprint", filter.SignatureCertificateThumbprint);
      }
      if (filter.SignatureExpirationFrom != null)
      {
        if (res.Length > 0) res.Append(" AND ");
        res.AppendLine("SignatureExpiration >= @SignatureExpirationFrom");
        cmd.Parameters.AddWithValue("@SignatureExpirationFrom", filter.SignatureExpirationFrom.Value);
      }
      if (filter.SignatureExpirationTo != null)
      {
        if (res.Length > 0) res.Append(" AND ");
        res.AppendLine("SignatureExpiration < @SignatureExpirationTo");
        cmd.Parameters.AddWithValue("@SignatureExpirationTo", filter.SignatureExpirationTo.Value);
      }
      if (filter.SignatureStateInclude != null)
      {
        FileSignatureStateInclude include = filter.SignatureStateInclude.Value;
        // Any bit outside the four known flags throws InvalidEnumArgumentException.
        if ((include & ~(FileSignatureStateInclude.NotSigned
                       | FileSignatureStateInclude.SignedByUnknownMethod
                       | FileSignatureStateInclude.SignedWithoutTimestamp
                       | FileSignatureStateInclude.SignedWithTimestamp)) != 0)
        {
          throw new InvalidEnumArgumentException("SignatureStateInclude", (int)filter.SignatureStateInclude.Value, typeof(FileSignatureStateInclude));
        }
        // The selected states are ORed inside one parenthesis group. NotSigned with
        // SignedWithTimestamp gives "((SIGNATURE_INFO IS NULL AND TSA_INFO IS NULL) OR TSA_INFO IS
        // NOT NULL)". Because each earlier condition ends with a newline, "AND (" needs no leading
        // space.
        string op = res.Length > 0 ? "AND (" : "(";
        if ((include & FileSignatureStateInclude.NotSigned) != 0)
        {
          res.Append(op);
          res.AppendLine("(SIGNATURE_INFO IS NULL AND TSA_INFO IS NULL)");
          op = " OR ";
        }
        if ((include & FileSignatureStateInclude.SignedByUnknownMethod) != 0)
        {
          res.Append(op);
          res.AppendLine("0 = 1"); // always false
          op = " OR ";
        }
        if ((include & FileSignatureStateInclude.SignedWithoutTimestamp) != 0)
        {
          res.Append(op);
          res.AppendLine("(SIGNATURE_INFO IS NOT NULL AND TSA_INFO IS NULL)");
          op = " OR ";
        }
        if ((include & FileSignatureStateInclude.SignedWithTimestamp) != 0)
        {
          res.Append(op);
          res.AppendLine("TSA_INFO IS NOT NULL");
          op = " OR ";
        }
        // If no flag was set, op was never switched to " OR ", so neither an opening nor a closing
        // parenthesis has been written.
        if (op == " OR ")
          res.Append(")");
      }
      if (filter.LengthFrom.HasValue)
      {
        if (res.Length > 0) res.Append(" AND ");
        // "LENGTH" is quoted to match the quoted alias in the select; both length bounds are
        // inclusive.
        res.AppendLine(@"""LENGTH"" >= @LengthFrom");
        cmd.Parameters.AddWithValue("@LengthFrom", filter.LengthFrom.Value);
      }
      if (filter.LengthTo.HasValue)
      {
        if (res.Length > 0) res.Append(" AND ");
        res.AppendLine(@"""LENGTH"" <= @LengthTo");
        cmd.Parameters.AddWithValue("@LengthTo", filter.LengthTo.Value);
      }
      return res.ToString();
    }

    /// <summary>
    /// The server function receives the directory and the file name separately; a non-zero result
    /// means the file exists.
    /// </summary>
    private static bool FileExists(ATransaction t, string filePath)
    {
      int res;
      using (FbCommand cmd = t.CreateCommand("select A_FileExists(@PATH, @FILENAME) as \"RESULT\" from RDB$DATABASE"))
      {
        cmd.Parameters.Add("@PATH", FbDbType.VarChar).Value = Path.GetDirectoryName(filePath);
        cmd.Parameters.Add("@FILENAME", FbDbType.VarChar).Value = Path.GetFileName(filePath);
        res = (int)cmd.ExecuteScalar();
      }
      return res != 0;
    }

    /// <summary>
    /// A non-zero result means the server reported the file as deleted.
    /// </summary>
    private static bool FileDelete(ATransaction t, string filePath)
    {
      int res;
      using (FbCommand cmd = t.CreateCommand("select A_FileDelete(@PATH, @FILENAME) as \"RESULT\" from RDB$DATABASE"))
      {
        cmd.Parameters.Add("@PATH", FbDbType.VarChar).Value = Path.GetDirectoryName(filePath);
        cmd.Parameters.Add("@FILENAME", FbDbType.VarChar).Value = Path.GetFileName(filePath);
        res = (int)cmd.ExecuteScalar();
      }
      return res != 0;
    }

    /// <summary>
    /// Renames through the server. It returns false instead of throwing when the server reports
    /// failure, so callers turn false into an IOException.
    /// </summary>
    private static bool FileMove(ATransaction t, string filePathSource, string filePathTarget)
    {
      int res;
      using (FbCommand cmd = t.CreateCommand("select A_FileRename(@SRCPATH, @SRCFILENAME, @DSTPATH, @DSTFILENAME) as \"RESULT\" from RDB$DATABASE"))
      {
        cmd.Parameters.Add("@SRCPATH", FbDbType.VarChar).Value = Path.GetDirectoryName(filePathSource);
        cmd.Parameters.Add("@SRCFILENAME", FbDbType.VarChar).Value = Path.GetFileName(filePathSource);
        cmd.Parameters.Add("@DSTPATH", FbDbType.VarChar).Value = Path.GetDirectoryName(filePathTarget);
        cmd.Parameters.Add("@DSTFILENAME", FbDbType.VarChar).Value = Path.GetFileName(filePathTarget);
        res = (int)cmd.ExecuteScalar();
      }
      return res != 0;
    }

    /// <summary>
    /// Sends restore metadata to the repository-specific writer, and throws for any repository
    /// other than the supported one.
    /// </summary>
    private static void RestoreMetadata(ATransaction t, FileMetadata metadata)
    {
      if (IsEParafaRepository(metadata.Repository))
      {
        RestoreMetadataEParafa(t, metadata);
      }
      else
      {
        throw GetInvalidRepositoryException(metadata.Repository, "metadata");
      }
    }

    /// <summary>
    /// Upserts the EDOKUMENT row with the ID given in the metadata; the visit must exist. On
    /// update, COALESCE keeps the existing IDPRAC, IDODD and IDUZI when NULL is sent or no user
    /// matches. RANDOM is always set to NULL.
    /// </summary>
    private static void RestoreMetadataEParafa(ATransaction t, FileMetadata metadata)
    {
      int id;
      ParseFileId(metadata.FileID, out id);
      if (string.IsNullOrWhiteSpace(metadata.VisitID))
      {
        throw new InvalidOperationException("Cannot restore file with ID '" + metadata.FileID + "' in repository '" + EPARAFA_WAREHOUSE_DIR + "' because of mising Visit ID.");
      }
      string visitType;
      int visitRecordId;
      ParseVisitId(metadata.VisitID, out visitType, out visitRecordId);
      if (!ExistsVisit(t, metadata.VisitID))
      {
        throw new InvalidOperationException("Cannot restore file with ID '" + metadata.FileID + "' in repository '" + EPARAFA_WAREHOUSE_DIR + "' because visit with ID '" + metadata.VisitID + "' does not exist in database.");
      }
      string cmdSql = null;
      if (ExistsMetadata(t, metadata.FileID))
      {
        cmdSql = "update EDOKUMENT set TYP = @TYP, CAS = @CAS, FILENAME = @FILENAME, PATH = @PATH, IDREC = @IDREC, IDPRAC = COALESCE(@IDPRAC, IDPRAC), IDODD = COALESCE(@IDODD, IDODD), IDPAC = @IDPAC, SIGNATURE_INFO = @SIGNATURE_INFO, TSA_INFO = @TSA_INFO, RANDOM = @RANDOM, VALID_TO = @VALID_TO, IDUZI = COALESCE((SELECT IDUZI FROM UZIVATEL WHERE ZKRATKA = @UZI), IDUZI) where ID = @ID";
      }
      else
      {
        cmdSql = "insert into EDOKUMENT (ID, TYP, CAS, FILENAME, PATH, IDREC, IDPRAC, IDODD, IDPAC, SIGNATURE_INFO, TSA_INFO, RANDOM, VALID_TO, IDUZI) values (@ID, @TYP, @CAS, @FILENAME, @PATH, @IDREC, @IDPRAC, @IDODD, @IDPAC, @SIGNATURE_INFO, @TSA_INFO, @RANDOM, @VALID_TO, (SELECT IDUZI FROM UZIVATEL WHERE ZKRATKA = @UZI))";
      }
      using (FbCommand cmd = t.CreateCommand(cmdSql))
      {
        cmd.Parameters.AddWithValue("@ID", id);
        cmd.Parameters.AddWithValue("@TYP", visitType);
        // CAS takes the later of Created and Modified. For example, a document created at T1 and
        // modified at T2 > T1 is stored with CAS T2.
        cmd.Parameters.AddWithValue("@CAS", metadata.Created > metadata.Modified ? metadata.Created : metadata.Modified);
        cmd.Parameters.AddWithValue("@FILENAME", Path.GetFileName(metadata.FilePath));
        // The repository is put back in front of the folder and a separator is added, so that PATH
        // || FILENAME rebuilds the full relative path.
        cmd.Parameters.AddWithValue("@PATH", AppendPathSeparator(Path.Combine(metadata.Repository, Path.GetDirectoryName(metadata.FilePath))));
        cmd.Parameters.AddWithValue("@IDREC", visitRecordId);
        cmd.Parameters.AddWithValue("@IDPRAC", DBNull.Value);
        cmd.Parameters.AddWithValue("@IDODD", DBNull.Value);
        int patientId;
        cmd.Parameters.AddWithValue("@IDPAC", int.TryParse(metadata.PatientID, out patientId) ? (object)patientId : DBNull.Value);
        AddSignatureStateParams(cmd.Parameters, metadata.SignatureState);
        cmd.Parameters.AddWithValue("@RANDOM", DBNull.Value);
        cmd.Parameters.Add("@VALID_TO", FbDbType.TimeStamp).Value = DbValue(metadata.SignatureExpiration);
        cmd.Parameters.AddWithValue("@UZI", !string.IsNullOrWhiteSpace(metadata.Creator) && metadata.Creator.Length <= 3 ? (object)metadata.Creator : DBNull.Value);

        cmd.ExecuteNonQuery();
      }
      // Writes back the normalized form of the ID. For example, "007" becomes "7".
      metadata.FileID = id.ToString();
    }

    /// <summary>
    /// An empty or null string is sent as a database NULL.
    /// </summary>
    private static object DbValue(string value)
    {
      if (!string.IsNullOrEmpty(value))
        return value;
      return DBNull.Value;
    }

    /// <summary>
    /// A null date is sent as a database NULL.
    /// </summary>
    private static object DbValue(DateTime? value)
    {
      return value ?? (object)DBNull.Value;
    }
    
    public Persistor()
    {
    }
  }
}
