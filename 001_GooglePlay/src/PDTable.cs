namespace CGUnity
{
    /// <summary>
    /// Parameter table of the CGUnity library: the ParamTable of this project.
    /// </summary>
    public class PDTable : ParamTable
    {
    }
}
