namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
    /// <summary>
    /// Index of a right in one module entry of SBDXOLinkHelper.GetUserRights():
    /// "ModuleID,CanAdd,CanUpdate,CanDelete,CanRunReport".
    /// </summary>
    public enum ModuleAccessRole
    {
        ADD_ACCESS = 1,
        MODIFY_ACCESS = 2,
        DELETE_ACCESS = 3,
        RUNREPORT_ACCESS = 4,
        MODULEACCESS_ADD = ADD_ACCESS,
        MODULEACCESS_MODIFY = MODIFY_ACCESS
    }
}
