// Classes this add-in shares with other parts, built from their files (linked in the csproj):
// ImageToPictureConverter (012), Mapi32Ex (010), FormAdvancedOptions (020). These usings let this
// add-in find them and let them find this add-in's Util, Setting, Constants, ResourceHelper and
// MAPI structures.
global using Tortaza.SmartOffice.Client.SmartMailOLPlugin;
global using Tortaza.SmartOffice.Client.SmartBinderWordPlugin;
global using Tortaza.SmartOffice.Client.SmartBinderOLPlugin;
global using Tortaza.SmartOffice.Client.SmartMailLNPlugin;
global using Tortaza.SmartOffice.Client.SmartOfficeClientLib.Collections.Generic;
