/*
 * Wraps each save of a single Banco in a one-item list for clsBancoNav and turns its result into
 * the bool the input window expects. ListBanco starts with one empty bank for Insertar.
 * clsBancoList replaces it with the bank read again from the database before the window opens.
 * Each action makes a fresh clsBancoNav, so no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using LibCyretra.Aos.Base;
using Cyretra.Comun.Brl.TablasGen;
using Cyretra.Comun.Ccl.TablasGen;

namespace Cyretra.Comun.Uil.TablasGen {
    /// <summary>
    /// Bank view logic: holds the record the input window binds to and sends insert, update and
    /// delete to clsBancoNav. The checks are the Dat's: a refusal comes as its validation exception.
    /// </summary>
    public class clsBancoIpl : LibMRO, ILibView, IDisposable {
        private IList<Banco> _ListBanco;
        public IList<Banco> ListBanco {
            get { return _ListBanco; }
            set { _ListBanco = value; }
        }

        public clsBancoIpl() {
            // One empty record, so the input window has something to bind on a new insert.
            ListBanco = new List<Banco>();
            ListBanco.Add(new Banco());
        }

        private bool DoAction(object refRecord, eAccionSR valAction) {
            // The cast throws if the window passes anything other than a Banco. Only the result's
            // Success is kept.
            return new clsBancoNav().DoAction(new List<Banco> { (Banco)refRecord }, valAction).Success;
        }

        #region ILibView Members
        void ILibView.Clear(object refRecord) {
            ((Banco)refRecord).Clear();
        }

        void IDisposable.Dispose() {
        }

        bool ILibView.InsertRecord(object refRecord, out string outErrorMsg) {
            outErrorMsg = "";
            return DoAction(refRecord, eAccionSR.Insertar);
        }

        string ILibView.MessageName {
            get { return StaticBanco.ModuleName; }
        }

        bool ILibView.UpdateRecord(object refRecord, eAccionSR valAction, out string outErrorMsg) {
            outErrorMsg = "";
            // valAction is not passed on; the Nav always gets Modificar.
            return DoAction(refRecord, eAccionSR.Modificar);
        }

        bool ILibView.DeleteRecord(object refRecord) {
            return DoAction(refRecord, eAccionSR.Eliminar);
        }

        object ILibView.NextSequential(string valSequentialName) {
            return null;
        }

        bool ILibView.SpecializedUpdateRecord(object refRecord, string valAction, out string outErrorMsg) {
            outErrorMsg = "";
            return false;
        }
        #endregion //ILibView Members
    }
}
