// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
using System;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base;

namespace LibCyretra.Aos.Brl {
    /// <summary>
    /// Business class of a table: hands each action to the data component that the subclass gives,
    /// and each list request to the subclass's module switch.
    /// </summary>
    public abstract class LibBaseNav<T1, T2> : LibMRO, ILibBusinessComponentWithSearch<T1, T2>, ILibModuleSource {
        protected ILibDataComponentWithSearch<T1, T2> _Db;

        protected abstract ILibDataComponentWithSearch<T1, T2> GetDataInstance();

        protected abstract bool RetrieveListInfo(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression);

        protected void RegisterClient() {
            _Db = GetDataInstance();
        }

        /// <summary>
        /// Insert, update or delete through the data component; a delete first asks the data
        /// component whether the record may go, which refuses with a notice when it is in use.
        /// </summary>
        public LibResponse DoAction(T1 refRecord, eAccionSR valAction, XmlReader valExtended = null) {
            RegisterClient();
            switch (valAction) {
                case eAccionSR.Insertar:
                    return _Db.Insert(refRecord);
                case eAccionSR.Modificar:
                    return _Db.Update(refRecord);
                case eAccionSR.Eliminar:
                    _Db.CanBeChoosen(refRecord, valAction);
                    return _Db.Delete(refRecord);
                default:
                    throw new NotSupportedException("La acción " + valAction + " no se ejecuta sobre los datos.");
            }
        }

        public T2 GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            RegisterClient();
            return _Db.GetData(valType, valProcessMessage, valParameters);
        }

        public XElement QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            RegisterClient();
            return _Db.QueryInfo(valType, valProcessMessage, valParameters);
        }

        public bool CanBeChoosen(T1 refRecord, eAccionSR valAction) {
            RegisterClient();
            return _Db.CanBeChoosen(refRecord, valAction).Success;
        }

        public bool GetDataFromModule(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            return RetrieveListInfo(valModule, ref refXmlDocument, valXmlParamsExpression);
        }
    }

    /// <summary>Business class of a detail table: hands reads and inserts to its data component.</summary>
    public abstract class LibBaseNavDetail<T1, T2> : LibMRO {
        protected abstract ILibDataDetailComponent<T1, T2> GetDataInstance();

        public T2 GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            return GetDataInstance().GetData(valType, valProcessMessage, valParameters);
        }

        public LibResponse Insert(T1 refRecord, XmlReader valExtended) {
            return GetDataInstance().Insert(refRecord, valExtended);
        }
    }
}
