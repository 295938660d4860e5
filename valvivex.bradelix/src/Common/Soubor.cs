using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.Common
{
  /// <summary>
  /// Třída pro zpracování souborů Reprezentuje soubory v souborovém systému a umožňuje je číst, zapsat nebo smazat
  /// </summary>
  [ComVisible(false)]
  public class Soubor : IDisposable
  {
    #region Thread-static variables

    /// <summary>
    /// ThreadStatic is ignored on instance fields, so this behaves like an ordinary per-object
    /// field.
    /// </summary>
    [ThreadStatic]
    private Exception _lastException;

    #endregion

    /// <summary>
    /// Poslední zachycená vyjímka, zadržuje se na vlákně
    /// </summary>
    public Exception LastException
    {
      get { return this._lastException; }
      private set { _lastException = value; }
    }

    /// <summary>
    /// Název souboru, zahrnuje adresář
    /// </summary>
    public string FileName { get; set; }

    /// <summary>
    /// Velikost souboru v bajtech
    /// </summary>
    public long? Size
    {
      get
      { 
        try
        {
          // The length is cast to int before widening back to long, so files over 2 GB would come
          // back with a wrong size.
          return Exists() ? (int)new FileInfo(FileName).Length : (long?)null;
        }
        catch (Exception ex)
        {
          LastException = ex;
          return null;
        }   
      }
    }

    private byte[] _value;

    /// <summary>
    /// Hodnota souboru v binárním formátu
    /// </summary>
    public byte[] Value
    {
      get
      {
        // Loaded lazily on first read. A file that does not exist gives an empty array, which is
        // kept; a read error gives null, so the read is tried again next time.
        if (this._value == null)
          this._value = this.ReadAllBytes();
        return this._value;
      }
      set
      {
        // Compares references, so assigning the same array does nothing even when its contents
        // have changed.
        if (_value == value) return;

        _value = value;
        // With AutoSave on, every new value is written straight to disk; null or empty values are
        // not written.
        if (this.AutoSave)
          this.WriteAllBytes();
      }
    }

    private string _content;

    /// <summary>
    /// Hodnota souboru v textu
    /// </summary>
    public string Content
    {
      get
      {
        if (this.Value == null)
          return null;
        return this.FileEncoding.GetString(this.Value);
      }
      set
      {
        if (_content == value) return;
        _content = value;
        // Empty text becomes null, which makes Value read the file from disk again.
        this.Value = (!string.IsNullOrEmpty(value) ? this.FileEncoding.GetBytes(value) : (byte[])null);
      }
    }

    private Adresar _directory;

    /// <summary>
    /// Adresář, kde je soubor uložen
    /// </summary>
    public Adresar Directory => _directory;

    /// <summary>
    /// Adresář, kde je soubor uložen jako textový typ <see cref="string"/>
    /// </summary>
    private string _adresar
    {
      get
      {
        if (_directory == null)
          return null;

        return _directory.DirectoryName;
      }

      set
      {
        // Building an Adresar with autoCreate set creates the folder if it is missing.
        _directory = (!string.IsNullOrEmpty(value) ? new Adresar(true, false, value) : null);
      }
    }

    /// <summary>
    /// Kódování souboru, defaultně je to 'System.Text.Encoding.UTF8'
    /// </summary>
    public System.Text.Encoding FileEncoding { get; set; } = System.Text.Encoding.UTF8;

    /// <summary>
    /// Zápisem obsahu 'Content' a hodnota "Value" je automaticky nastavena při aktualizací nebo smazáním cílového souboru
    /// </summary>
    public bool AutoSave { get; set; } = true;

    /// <summary>
    /// Vytvoření z cesty souboru a nebo bez
    /// </summary>
    /// <param name="filePath">Cesta k souboru</param>
    public Soubor(string filePath)
    {
      FileName = filePath;

      // The directory is filled in only when the file already exists; for new files it stays null.
      if (!Exists())
        return;

      _adresar = Path.GetDirectoryName(filePath);
    }

    /// <summary>
    /// Vytvoření z částí souboru
    /// </summary>
    /// <param name="paths">Číst jako paths[0] = C:\, paths[1] = temp, path[2] = soubor.pdf</param>
    public Soubor(params string[] paths)
    {
      FileName = Path.Combine(paths);

      if (!Exists())
        return;

      _adresar = Path.GetDirectoryName(FileName);
    }

    /// <summary>
    /// Úklid
    /// </summary>
    public void Dispose()
    {
      if(_directory != null)
        _directory.Dispose();
      _lastException = null;
    }

    /// <summary>
    /// Existuje soubor s názvem <see cref="FileName"/>?
    /// </summary>
    /// <returns>false, když neexistuje nebo je název 'IsNullOrEmpty'</returns>
    public bool Exists() => !this.FileName.IsNullOrEmpty() &&
                            System.IO.File.Exists(this.FileName);

    /// <summary>
    /// Pokud soubor existuje, smaže ho
    /// </summary>
    /// <returns>True, pokud byl soubor smazán</returns>
    public bool Delete()
    {
      ResetException();

      if (!Exists())
        return false;

      try
      {
        System.IO.File.Delete(FileName);
        return true;
      }
      catch(Exception ex)
      {
        LastException = ex;
        return false;
      }
    }

    /// <summary>
    /// Jméno s příponou souboru jinak String.Empty
    /// </summary>
    /// <returns>Název souboru s příponou</returns>
    public string GetFileName()
    {
      try
      {
        return !string.IsNullOrEmpty(FileName) ? Path.GetFileName(FileName) : string.Empty;
      }
      catch (Exception ex)
      {
        this.LastException = ex;
        return null;
      }
    }

    /// <summary>
    /// Přečte všechen obsah <see cref="Content"/> do textu nebo null
    /// </summary>
    /// <returns>Všechen obsah textu nebo null</returns>
    public string ReadAllText()
    {
      ResetException();

      try
      {
        // Also stores the text in Content and Value, without writing it back to the file.
        var text = !Exists() ? null : File.ReadAllText(this.FileName, this.FileEncoding);
        _content = text;
        _value = (!string.IsNullOrEmpty(text) ? this.FileEncoding.GetBytes(text) : (byte[])null);
        return text;
      }
      catch (Exception ex)
      {
        LastException = ex;
        return null;
      }
    }

    /// <summary>
    /// Přečte všechny bajty tohoto souboru
    /// </summary>
    /// <returns>Pole bytů z aktuálního souboru nebo null</returns>
    public byte[] ReadAllBytes()
    {
      ResetException();

      try
      {
        // A missing file gives an empty array, but a read error gives null.
        return !Exists() ? new byte[0] : File.ReadAllBytes(this.FileName);
      }
      catch (Exception ex)
      {
        LastException = ex;
        return null;
      }
    }

    /// <summary>
    /// Zapsat všechen textový obsah z pole 'Content' jinak false
    /// </summary>
    /// <returns>False, když je text null nebo prázdný</returns>
    public bool WriteAllText()
    {
      ResetException();

      try
      {
        if(!this.Content.IsNullOrEmpty())
        {
          File.WriteAllText(this.FileName, this.Content, this.FileEncoding);
          return true;
        }
        return false;
      }
      catch (Exception ex)
      {
        LastException = ex;
        return false;
      }
    }

    /// <summary>
    /// Vytvoření nového souboru s obsahem nebo vymazání starého a vytvoření nového <see cref="FileName"/> podle nového <see cref="Value"/>
    /// </summary>
    /// <returns>True, pokud se jej podaří zapsat</returns>
    public bool WriteAllBytes()
    {
      ResetException();

      try
      {
        // An empty Value is never written, so this cannot create or truncate a file to zero
        // length.
        if(this.Value != null && Value.Length > 0)
        {
          File.WriteAllBytes(this.FileName, Value);
          return true;
        }
        return false;
      }
      catch (Exception ex)
      {
        LastException = ex;
        return false;
      }
    }

    /// <summary>
    /// Vrací MD5 hash obsahu souboru
    /// </summary>
    /// <returns>Vrací hash, pokud soubor existuje, null při chybě, jinak String.Empty</returns>
    public string GetHash()
    {
      ResetException();

      if(this.Exists())
      {
        MD5 md5;
        try
        {
          using(md5 = MD5.Create())
          using(var fileStream = File.OpenRead(this.FileName))
            return BitConverter.ToString(md5.ComputeHash(fileStream)).Replace("-", string.Empty).ToLowerInvariant();
        }
        catch(Exception ex)
        {
          this.LastException = ex;
          return null;
        }
      }
      // An empty string means the file does not exist; null means hashing failed.
      return string.Empty;
    }

    private void ResetException()
    {
      LastException = null;
    }
  }
}
