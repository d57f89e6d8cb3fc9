public class CareerChildData
{
    public uint mDirectorId;
}
