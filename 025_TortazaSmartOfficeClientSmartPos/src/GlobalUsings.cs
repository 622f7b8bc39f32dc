// SmartObject and SmartObjectArray are 023's (this part's own copies are left out of the build).
global using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
