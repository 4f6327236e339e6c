// The back office's namespaces that the pages import.
namespace BusinessLogicLayer { }
namespace BusinessLogicLayer.ComplianceMgmt { }
namespace BALKRA { }
namespace bkUtilX { }
namespace errorhandler { }
