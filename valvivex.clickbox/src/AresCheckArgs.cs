/*
 * Event data that carries one ARES record and a success flag. Both are set once in the
 * constructor, and the flag defaults to true when omitted.
 */
using System;
using valvivex.clickbox.dto;
using valvivex.clickbox.dto.ares;

namespace valvivex.clickbox
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AresCheckArgs : EventArgs
    {
        public Ares.AresZaznam ares { get; private set; }
        public bool Success { get; private set; }

        public AresCheckArgs(Ares.AresZaznam ares, bool success = true)
        {
            this.ares = ares;
            this.Success = success;
        }
    }
}
