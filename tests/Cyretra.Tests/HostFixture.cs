using System.Security.Principal;
using System.Text;
using System.Threading;
using LibCyretra.Aos.Base;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cyretra.Tests {
    /// <summary>
    /// Puts on the thread what the host puts there: its principal, the administrator who holds every
    /// role, whose identity gives the operator's login.
    /// </summary>
    public abstract class HostTest {
        protected HostTest() {
            Thread.CurrentPrincipal = new AdministratorPrincipal(new CustomIdentity("PRUEBAS"));
        }

        class AdministratorPrincipal : GenericPrincipal {
            public AdministratorPrincipal(IIdentity valIdentity) : base(valIdentity, new string[0]) {
            }

            public override bool IsInRole(string valRole) {
                return true;
            }
        }

        /// <summary>The program's values in memory, as the shell gives them.</summary>
        protected static LibXmlMemInfo MemInfo() {
            LibXmlMemInfo vResult = new LibXmlMemInfo();
            vResult.LoadXml("<GlobalValues><RecordName><CodigoPais>EC</CodigoPais><CodigoMonedaLocal>USD</CodigoMonedaLocal></RecordName></GlobalValues>");
            return vResult;
        }

        /// <summary>The company the user works in.</summary>
        protected static LibXmlMFC Company(int valCompania) {
            LibXmlMFC vResult = new LibXmlMFC();
            vResult.LoadXml("<MFC><Compania>" + valCompania + "</Compania></MFC>");
            return vResult;
        }

        protected static StringBuilder Params(params object[] valNamesAndValues) {
            LibGpParams vParams = new LibGpParams();
            for (int i = 0; i < valNamesAndValues.Length; i += 2) {
                if (valNamesAndValues[i + 1] is int) {
                    vParams.AddInInteger((string)valNamesAndValues[i], (int)valNamesAndValues[i + 1]);
                } else {
                    vParams.AddInString((string)valNamesAndValues[i], (string)valNamesAndValues[i + 1], 250);
                }
            }
            return vParams.Get();
        }
    }
}
