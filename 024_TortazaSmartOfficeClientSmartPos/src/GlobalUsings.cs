// SmartObject and SmartObjectArray are the shared ones of SmartOfficeClientLib (023).
global using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
