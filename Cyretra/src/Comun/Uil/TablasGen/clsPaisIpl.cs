/*
 * Wraps each save of a single Pais in a one-item list for clsPaisNav and hands back only its
 * Success flag. ListPais starts with one empty country for Insertar. clsPaisList replaces it with
 * the country read again by Codigo before opening the window. Every action makes a new clsPaisNav,
 * so calls share no state.
 */
using System;
using System.Collections.Generic;
using LibCyretra.Aos.Base;
using Cyretra.Comun.Brl.TablasGen;
using Cyretra.Comun.Ccl.TablasGen;

namespace Cyretra.Comun.Uil.TablasGen {
    /// <summary>
    /// Country view logic: holds the record the input window binds to and sends insert, update and
    /// delete to clsPaisNav. The checks are the Dat's: a refusal comes as its validation exception.
    /// </summary>
    public class clsPaisIpl : LibMRO, ILibView, IDisposable {
        private IList<Pais> _ListPais;
        public IList<Pais> ListPais {
            get { return _ListPais; }
            set { _ListPais = value; }
        }

        public clsPaisIpl() {
            // One empty record gives the input window something to bind on a new insert.
            ListPais = new List<Pais>();
            ListPais.Add(new Pais());
        }

        private bool DoAction(object refRecord, eAccionSR valAction) {
            // The cast throws if refRecord is not a Pais. The rest of the Nav's result is dropped.
            return new clsPaisNav().DoAction(new List<Pais> { (Pais)refRecord }, valAction).Success;
        }

        #region ILibView Members
        void ILibView.Clear(object refRecord) {
            ((Pais)refRecord).Clear();
        }

        void IDisposable.Dispose() {
        }

        bool ILibView.InsertRecord(object refRecord, out string outErrorMsg) {
            outErrorMsg = "";
            return DoAction(refRecord, eAccionSR.Insertar);
        }

        string ILibView.MessageName {
            get { return StaticPais.ModuleName; }
        }

        bool ILibView.UpdateRecord(object refRecord, eAccionSR valAction, out string outErrorMsg) {
            outErrorMsg = "";
            // valAction is not used; the Nav always gets Modificar.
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
