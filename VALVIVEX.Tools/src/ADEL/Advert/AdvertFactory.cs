using valvivex.lib.Interfaces;
using VALVIVEX.Tools.ADEL.Advert.Containers;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using VALVIVEX.Tools.Helpers;

namespace VALVIVEX.Tools.ADEL.Advert
{
    /// <summary>
    /// COM-visible wrapper that passes every call on to an IAdvert2Tool resolved lazily from
    /// ValvivexContainer.
    /// </summary>
    [ComVisible(true)]
    [Guid("87595088-3009-4298-A4CA-C5B94FFA7320")]
    public class AdvertFactory : IAdvert2Tool, IDisposable
    {
        private bool _autoShowException = true;
        public bool AutoShowException
        {
            get { return _autoShowException; }
            set
            {
                _autoShowException = value;
                // Reading advertTools here creates the inner tool if it does not exist yet.
                advertTools.AutoShowException = value;
            }
        }

        private string _advertDbFolder = string.Empty;

        /// <summary>
        /// Adresar ve kterem je ulozena databaze "advert.db3".
        /// </summary>
        public string AdvertDbFolder
        {
            get { return _advertDbFolder; }
            set
            {
                // An unchanged value is skipped, so the inner tool is not created just to repeat
                // the same folder.
                if (value != _advertDbFolder)
                {
                    _advertDbFolder = value;
                    advertTools.AdvertDbFolder = value;
                }
            }
        }

        private bool _buttonsExtract = false;

        /// <summary>
        /// Jestli se maji pri vytvareni instrance objektu <see cref="AdvertTools"/> vypoustet ikony.
        /// </summary>
        public bool ButtonsExtract
        {
            get { return _buttonsExtract; }
            set
            {
                _buttonsExtract = value;
                // Updates the inner tool only if it already exists; a new one takes
                // _buttonsExtract when it is created.
                if (_advertTools != null) { _advertTools.ButtonsExtract = value; }
            }
        }

        private IAdvert2Tool _advertTools;
        /// <summary>
        /// Created on first use; the folder is passed only when not empty, and ButtonsExtract is
        /// always copied.
        /// </summary>
        private IAdvert2Tool advertTools
        {
            get
            {
                if (_advertTools == null)
                {
                    valvivex.lib.ValvivexContainer valvivex = new valvivex.lib.ValvivexContainer();
                    _advertTools = valvivex.Resolve<IAdvert2Tool>();
                    if (_advertDbFolder.IsNotNullOrEmpty()) { _advertTools.AdvertDbFolder = _advertDbFolder; }
                    _advertTools.ButtonsExtract = _buttonsExtract;
                    _advertTools.EmptyTrashCanOnDispose = _emptyTrashCanOnDispose;
                    _advertTools.EmptyDirectoryBeforeExtract = _emptyDirectoryBeforeExtract;
                }
                return _advertTools;
            }
        }

        /// <summary>
        /// Je-li v hodnote "<see cref="true"/>" probiha v metode <see cref="Dispose"/> uvolnovani komponenty.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool Disposing { get; private set; }

        private bool _emptyTrashCanOnDispose = true;
        public bool EmptyTrashCanOnDispose
        {
            get { return _emptyTrashCanOnDispose; }
            set
            {
                _emptyTrashCanOnDispose = value;
                // Reaches only an inner tool that already exists; a tool created later takes
                // this value when it is created.
                if (_advertTools != null) { _advertTools.EmptyTrashCanOnDispose = value; }
            }
        }

        private bool _emptyDirectoryBeforeExtract = true;

        /// <summary>
        /// Je-li v hodnote "true", je prazdan adresar ve kterem jsou ukladany vystupni soubory.
        /// </summary>
        public bool EmptyDirectoryBeforeExtract
        {
            get
            {
                return _emptyDirectoryBeforeExtract;
            }

            set
            {
                _emptyDirectoryBeforeExtract = value;
                // Reaches only an inner tool that already exists; a tool created later takes
                // this value when it is created.
                if (_advertTools != null) { _advertTools.EmptyDirectoryBeforeExtract = value; }
            }
        }

        /// <summary>
        /// Repeat calls return at once. If the inner tool was never used, this getter creates it
        /// only to dispose it.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) { return; }
            Disposing = true;
            if (!advertTools.Disposing) { advertTools.Dispose(); }
        }

        /// <summary>
        /// Returns the folder the files were unpacked to; Lottery treats null or empty as not
        /// found.
        /// </summary>
        public string ExtractFiles(string sourceName, string fileMask = null)
        {
            return advertTools.ExtractFiles(sourceName, fileMask);
        }

        public AdvertFactory() : base()
        { }

        public AdvertFactory(string advertDbFolder)
        {
            this.AdvertDbFolder = advertDbFolder;
        }
    }
}
