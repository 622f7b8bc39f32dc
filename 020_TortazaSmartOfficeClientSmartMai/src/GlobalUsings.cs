// 021's SmartPostHelper.cs and MailProp.cs (namespace SmartMailOLPlugin) are built into this
// assembly too (linked in the csproj, one copy for both plugins). These usings let them find this
// plugin's Util, Resource, ResourceHelper and Constants, and let this plugin find them.
global using Tortaza.SmartOffice.Client.SmartMailLNPlugin;
global using Tortaza.SmartOffice.Client.SmartMailOLPlugin;
global using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
