/*
 * Wraps each save of a single Ciudad in a one-item list for clsCiudadNav and returns only whether
 * it succeeded. ListCiudad starts with one empty city for Insertar. clsCiudadList swaps in the
 * city read again by NombreCiudad before its window opens. Every insert, update or delete builds a
 * new clsCiudadNav, so nothing carries over from one call to the next.
 */
using System;
using System.Collections.Generic;
using LibCyretra.Aos.Base;
using Cyretra.Comun.Brl.TablasGen;
using Cyretra.Comun.Ccl.TablasGen;

namespace Cyretra.Comun.Uil.TablasGen {
    /// <summary>
    /// City view logic: holds the record the input window binds to and sends insert, update and
    /// delete to clsCiudadNav. The checks are the Dat's: a refusal comes as its validation exception.
    /// </summary>
    public class clsCiudadIpl : LibMRO, ILibView, IDisposable {
        private IList<Ciudad> _ListCiudad;
        public IList<Ciudad> ListCiudad {
            get { return _ListCiudad; }
            set { _ListCiudad = value; }
        }

        public clsCiudadIpl() {
            // One empty record gives the input window something to bind when a new city is
            // inserted.
            ListCiudad = new List<Ciudad>();
            ListCiudad.Add(new Ciudad());
        }

        private bool DoAction(object refRecord, eAccionSR valAction) {
            // A refRecord that is not a Ciudad makes the cast throw. The Nav's other result
            // details are dropped.
            return new clsCiudadNav().DoAction(new List<Ciudad> { (Ciudad)refRecord }, valAction).Success;
        }

        #region ILibView Members
        void ILibView.Clear(object refRecord) {
            ((Ciudad)refRecord).Clear();
        }

        void IDisposable.Dispose() {
        }

        bool ILibView.InsertRecord(object refRecord, out string outErrorMsg) {
            outErrorMsg = "";
            return DoAction(refRecord, eAccionSR.Insertar);
        }

        string ILibView.MessageName {
            get { return StaticCiudad.ModuleName; }
        }

        bool ILibView.UpdateRecord(object refRecord, eAccionSR valAction, out string outErrorMsg) {
            outErrorMsg = "";
            // valAction is ignored here; the Nav is always asked for Modificar.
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
