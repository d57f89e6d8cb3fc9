public class G2C_NoticeMsg
{
    public byte ucSwitch;
    public byte ucDialogType;
    public string GetContent() { return default; }
    public string GetTitle() { return default; }
    public string GetLink() { return default; }
}
