/*
 * Wraps each save of a single MonedaLocal in a one-item list for clsMonedaLocalNav and reduces the
 * Nav's result to its Success flag. ListMonedaLocal starts with one empty currency for Insertar.
 * clsMonedaLocalList replaces it with the record read again by CodigoPais and FechaDeVigencia
 * before the window opens. Each action creates its own clsMonedaLocalNav, so no state is shared
 * between calls.
 */
using System;
using System.Collections.Generic;
using LibCyretra.Aos.Base;
using Cyretra.Comun.Brl.TablasGen;
using Cyretra.Comun.Ccl.TablasGen;

namespace Cyretra.Comun.Uil.TablasGen {
    /// <summary>
    /// Local currency view logic: holds the record the input window binds to and sends insert, update and
    /// delete to clsMonedaLocalNav. The checks are the Dat's: a refusal comes as its validation exception.
    /// </summary>
    public class clsMonedaLocalIpl : LibMRO, ILibView, IDisposable {
        private IList<MonedaLocal> _ListMonedaLocal;
        public IList<MonedaLocal> ListMonedaLocal {
            get { return _ListMonedaLocal; }
            set { _ListMonedaLocal = value; }
        }

        public clsMonedaLocalIpl() {
            // One empty record, so the input window has something to bind on a new insert.
            ListMonedaLocal = new List<MonedaLocal>();
            ListMonedaLocal.Add(new MonedaLocal());
        }

        private bool DoAction(object refRecord, eAccionSR valAction) {
            // The cast throws when refRecord is not a MonedaLocal. Only Success comes back to the
            // window.
            return new clsMonedaLocalNav().DoAction(new List<MonedaLocal> { (MonedaLocal)refRecord }, valAction).Success;
        }

        #region ILibView Members
        void ILibView.Clear(object refRecord) {
            ((MonedaLocal)refRecord).Clear();
        }

        void IDisposable.Dispose() {
        }

        bool ILibView.InsertRecord(object refRecord, out string outErrorMsg) {
            outErrorMsg = "";
            return DoAction(refRecord, eAccionSR.Insertar);
        }

        string ILibView.MessageName {
            get { return StaticMonedaLocal.ModuleName; }
        }

        bool ILibView.UpdateRecord(object refRecord, eAccionSR valAction, out string outErrorMsg) {
            outErrorMsg = "";
            // valAction is not forwarded; the Nav always receives Modificar.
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
