// The application class, and the back office's namespaces that the pages import.
namespace ASP
{
    public class global_asax : System.Web.HttpApplication
    {
    }
}

namespace BusinessLogicLayer { }
namespace BusinessLogicLayer.ComplianceMgmt { }
namespace BALKRA { }
namespace bkUtilX { }
namespace errorhandler { }
