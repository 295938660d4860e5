using System;
using System.IO;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Common
{
  /// <summary>
  /// Třída pro zpracování adresářů Reprezentuje adresáře v souborovém systému a umožňuje je vytvořit, vyčistit a smazat.
  /// </summary>
  [ComVisible(false)]
  public class Adresar : IDisposable
  {
    #region Thread-static variables

    private string _directoryName;

    /// <summary>
    /// ThreadStatic only takes effect on static fields; on this instance field the attribute is
    /// ignored, so the exception is shared per object.
    /// </summary>
    [ThreadStatic]
    private Exception _exception;

    #endregion

    /// <summary>
    /// Existuje daný adresář?
    /// </summary>
    public bool Exists => Directory.Exists(_directoryName);

    /// <summary>
    /// Automaticky vyčistit adresář při zpracování?
    /// </summary>
    public bool AutoEmpty { get; set; }

    /// <summary>
    /// Název adresáře
    /// </summary>
    public string DirectoryName
    {
      get { return _directoryName; }
      // Setting the name can create the directory and delete its contents at once, so assigning an
      // existing path with AutoEmpty set wipes it.
      set
      {
        _directoryName = value;

        if (AutoCreate && !Exists)
          this.Create();

        if (AutoEmpty)
          this.Clear(SearchOption.AllDirectories);
      }
    }

    /// <summary>
    /// Poslední zachycená vyjímka, je na vlákně
    /// </summary>
    public Exception LastException
    {
      get { return _exception; }
      private set { _exception = value; }
    }

    /// <summary>
    /// Inicializace s bezpečným spojením cest
    /// </summary>
    /// <param name="paths">Číst jako paths[0] = C:\, paths[1] = temp, path[2] = folder</param>
    public Adresar(params string[] paths) : this(Path.Combine(paths))
    {
    }

    /// <summary>
    /// Inicializace s automatickým vytvořením, pokud nebude existovat a smazáním obsahu adresáře
    /// </summary>
    /// <param name="autoCreate">Pokud aktuální adresář neexistuje, je vytvořen/</param>
    /// <param name="autoClear">Vymazat obsah adresáře?</param>
    /// <param name="paths">Číst jako paths[0] = C:\, paths[1] = temp, path[2] = folder</param>
    public Adresar(bool autoCreate = true, bool autoClear = false, params string[] paths) : this(autoCreate, autoClear, Path.Combine(paths))
    {
    }

    /// <summary>
    /// Inicializace s autovytvořením a cestou k adresáři
    /// </summary>
    /// <param name="directoryPath">Adresář k editaci</param>
    public Adresar(string directoryPath) : this(true, false, directoryPath)
    {
    }

    /// <summary>
    /// Autovytvoří adresář, pokud nebude existovat?
    /// </summary>
    public bool AutoCreate { get; set; } = true;

    /// <summary>
    /// Inicializace třídu
    /// </summary>
    /// <param name="autoCreate">Automaticky vytvářet, pokud bude neexistovat</param>
    /// <param name="autoClear">Automaticky čistit, pokud existuje</param>
    /// <param name="directoryPath">Cesta k adresáři</param>
    public Adresar(bool autoCreate, bool autoClear, string directoryPath)
    {
      // Both flags must be set before DirectoryName, because its setter reads them.
      this.AutoCreate = autoCreate;
      this.AutoEmpty = autoClear;
      this.DirectoryName = directoryPath;
    }


    /// <inheritdoc />
    public void Dispose()
    {
    }

    /// <summary>
    /// Reset na null
    /// </summary>
    public void ResetException()
    {
      LastException = null;
    }

    /// <summary>
    /// Vytvoří aktuální adresář, pokud neexistuje.
    /// </summary>
    /// <returns>False, pokud není možné vytvořit.</returns>
    public bool Create()
    {
      ResetException();

      // An existing directory counts as success and clears any earlier exception.
      if (Exists)
        return true;

      try
      {
        Directory.CreateDirectory(this.DirectoryName);
        return true;
      }
      catch (Exception ex)
      {
        LastException = ex;
        return false;
      }
    }

    /// <summary>
    /// Odstraní aktuální adresář včetně obsahu
    /// </summary>
    /// <returns>False, pokud nebylo možné odstranit aktuální adresář</returns>
    public bool Delete()
    {
      ResetException();

      // A directory that is not there counts as already deleted.
      if (!Exists)
        return true;

      try
      {
        Directory.Delete(this.DirectoryName, true);
        return true;
      }
      catch (Exception ex)
      {
        LastException = ex;
        return false;
      }
    }

    /// <summary>
    /// Vymaže aktuální adresář skrz úrovně
    /// </summary>
    /// <param name="level">Úroveň ke smazání, aktuální nebo včetně vnitřní složky</param>
    /// <returns>Pokud je false, nejsou data bezpečná</returns>
    public bool Clear(SearchOption level = SearchOption.AllDirectories)
    {
      ResetException();

      if (!Exists)
        return true;

      try
      {
        // Files go first, then subfolders. With AllDirectories folders already removed together
        // with a parent are skipped.
        foreach (var filePath in Directory.GetFiles(DirectoryName, "*.*", level))
        {
          System.IO.File.Delete(filePath);
        }
        foreach (var directoryPath in Directory.GetDirectories(DirectoryName, "*", level))
        {
          if (Directory.Exists(directoryPath))
            Directory.Delete(directoryPath, true);
        }
        return true;
      }
      catch (Exception ex)
      {
        // On failure some content may already be gone; the cause stays in LastException.
        LastException = ex;
        return false;
      }
    }
  }
}
