public class UipCustomService : UiDialogIReadyGo
{
}
