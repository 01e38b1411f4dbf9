/*
 * Mediates between an input form for Naturaleza de la lesión records and the business component
 * that stores them. Insert, update and delete each wrap the single record in a one-item list and
 * pass it to the component's DoAction, reporting only its Success flag. Insert and update first
 * run ValidateAll, whose messages come back through the out parameter. RegistraCliente picks the
 * component afresh before every call: a remote one when WorkWithRemoting is set, and a local
 * clsTablaNaturalezaDeLaLesionNav otherwise. The ILibView members cast the untyped record and
 * delegate to these typed methods.
 */
using System;
using System.Collections.Generic;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Uil;
using System.Security.Permissions;
using LibCyretra.Aos.DefGen;
using Cyretra.Nomina.Brl.TablasGob;
using Cyretra.Nomina.Ccl.TablasGob;

namespace Cyretra.Nomina.Uil.TablasGob {
	public class clsTablaNaturalezaDeLaLesionIpl : LibMRO, ILibView, IDisposable  {
		/// <summary>
		/// Null until RegistraCliente runs; each method that uses it calls RegistraCliente first.
		/// </summary>
		ILibBusinessComponentWithSearch<IList<Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion>, IList<Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion>> _Reglas;

		IList<Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion> _ListTablaNaturalezaDeLaLesion;
		public IList<Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion> ListTablaNaturalezaDeLaLesion {
			get {
				return _ListTablaNaturalezaDeLaLesion;
			}
			set {
				_ListTablaNaturalezaDeLaLesion = value;
			}
		}

		/// <summary>
		/// Starts with one blank record, so the list holds one item to edit instead of being empty.
		/// </summary>
		public clsTablaNaturalezaDeLaLesionIpl() {
			ListTablaNaturalezaDeLaLesion = new List<Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion>();
			ListTablaNaturalezaDeLaLesion.Add(new Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion());
		}

		/// <summary>
		/// The empty list assigned first is replaced by the result of the GET lookup for
		/// initCodigo.
		/// </summary>
		public clsTablaNaturalezaDeLaLesionIpl(string initCodigo) {
			ListTablaNaturalezaDeLaLesion = new List<Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion>();
			FindAndSetObject(initCodigo);
		}

		internal void Clear(Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion refRecord) {
			refRecord.Clear();
		}

		void RegistraCliente() {
			if (WorkWithRemoting) {
				_Reglas = (ILibBusinessComponentWithSearch<IList<Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion>, IList<Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion>>)base.RegisterType();
			} else {
				_Reglas = new clsTablaNaturalezaDeLaLesionNav();
			}
		}

		/// <summary>
		/// Casts to TablaNaturalezaDeLaLesion; a record of any other type raises
		/// InvalidCastException.
		/// </summary>
		void ILibView.Clear(object refRecord) {
			Clear((Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion)refRecord);
		}

		void IDisposable.Dispose() {
			throw new NotImplementedException();
		}

		bool ILibView.InsertRecord(object refRecord, out string outErrorMsg) {
			return InsertRecord((Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion)refRecord, out outErrorMsg);
		}

		string ILibView.MessageName {
			get {
				return "Naturaleza de la lesión";
			}
		}

		bool ILibView.UpdateRecord(object refRecord, eAccionSR valAction, out string outErrorMsg) {
			return UpdateRecord((Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion)refRecord, valAction, out outErrorMsg);
		}

		bool ILibView.DeleteRecord(object refRecord) {
			return DeleteRecord((Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion)refRecord);
		}

		Object ILibView.NextSequential(string valSequentialName) { 
			throw new NotImplementedException();
		}

		bool ILibView.SpecializedUpdateRecord(object refRecord, string valAction, out string outErrorMsg) { 
			throw new NotImplementedException();
		}
		
		/// <summary>
		/// The role demand is checked before the body runs. A principal without Tablas.Insertar
		/// gets a SecurityException, and nothing is validated or sent.
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Role = "Tablas.Insertar")]
		internal bool InsertRecord(Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion refRecord, out string outErrorMsg) {
			bool result = false;
			if (ValidateAll(refRecord, eAccionSR.Insertar, out outErrorMsg)) {
				RegistraCliente();
				IList<Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion> _lstDetail = new List<Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion>();
				_lstDetail.Add(refRecord);
				result = _Reglas.DoAction(_lstDetail, eAccionSR.Insertar, null).Success;
			}
			return result;
	}

		[PrincipalPermission(SecurityAction.Demand, Role = "Tablas.Modificar")]
		internal bool UpdateRecord(Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion refRecord, eAccionSR valAction, out string outErrorMessage) {
			bool result = false;
			if (ValidateAll(refRecord, valAction, out outErrorMessage)) {
				RegistraCliente();
				IList<Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion> _lstDetail = new List<Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion>();
				_lstDetail.Add(refRecord);
				// valAction is used only for validation; the component always receives Modificar.
				result = _Reglas.DoAction(_lstDetail, eAccionSR.Modificar, null).Success;
			}
			return result;
		}

		[PrincipalPermission(SecurityAction.Demand, Role = "Tablas.Eliminar")]
		internal bool DeleteRecord(Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion refRecord) {
			bool result = false;
			RegistraCliente();
			IList<Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion> _lstDetail = new List<Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion>();
			_lstDetail.Add(refRecord);
			result = _Reglas.DoAction(_lstDetail, eAccionSR.Eliminar, null).Success;
			return result;
		}

		public void FindAndSetObject(string valCodigo) {
			RegistraCliente();
			LibGpParams _Param = new LibGpParams();
			// The code is sent as a string parameter of length 10 to the
			// TablaNaturalezaDeLaLesionGET procedure, and the returned list replaces the current
			// one.
			_Param.AddInString("Codigo", valCodigo, 10);
			ListTablaNaturalezaDeLaLesion = _Reglas.GetData(eProcessMessageType.SpName, "TablaNaturalezaDeLaLesionGET", _Param.Get());
		}

		/// <summary>
		/// Clears earlier messages once, then runs both checks without clearing in between, so
		/// their messages add up in base.Information. For example, an insert with blank Codigo and
		/// blank Descripcion returns false with two required-field messages.
		/// </summary>
		public bool ValidateAll(Cyretra.Nomina.Ccl.TablasGob.TablaNaturalezaDeLaLesion refRecord, eAccionSR valAction, out string outErrorMessage) {
			bool result = true;
			base.ClearValidationInfo();
			result = IsValidCodigo(valAction, refRecord.Codigo, false);
			// A failed description check forces false, while a pass keeps the code check's result,
			// so either failure makes the whole result false.
			result = !IsValidDescripcion(valAction, refRecord.Descripcion, false) ? false : result;
			outErrorMessage = base.Information.ToString();
			return result;
		}

		public bool IsValidCodigo(eAccionSR valAction, String valCodigo, Boolean valCleanInfoBeforeStart) {
			bool result = true;
			// Consultar and Eliminar return true at once and leave any gathered messages
			// untouched.
			if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
				return true;
			}
			// True clears earlier messages first; ValidateAll passes false so messages already
			// gathered are kept.
			if (valCleanInfoBeforeStart) {
				base.ClearValidationInfo();
			}
			if (LibString.IsNullOrEmpty(valCodigo, true)) {
				base.BuildValidationInfo(base.MsgRequiredField("Código"));
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Same rules as IsValidCodigo, applied to the description field.
		/// </summary>
		public bool IsValidDescripcion(eAccionSR valAction, String valDescripcion, Boolean valCleanInfoBeforeStart) {
			bool result = true;
			if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
				return true;
			}
			if (valCleanInfoBeforeStart) {
				base.ClearValidationInfo();
			}
			if (LibString.IsNullOrEmpty(valDescripcion, true)) {
				base.BuildValidationInfo(base.MsgRequiredField("Descripción de la naturaleza"));
				result = false;
			}
			return result;
		}

	} 
} // namespace Cyretra.Nomina.Uil.TablasGob
