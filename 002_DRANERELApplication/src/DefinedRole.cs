namespace DRANEREL.Application
{
    /// <summary>
    /// These must match the RoleDB table names exactly
    /// </summary>
    public enum DefinedRole
    {
        SuperUser,
        Admin,
        Interpreter,
        User,
        Consultant,
        Support,
        TestBadRole
    }
}
