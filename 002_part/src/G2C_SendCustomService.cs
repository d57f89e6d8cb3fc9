// 客服回复（结果在回复码里）
public class G2C_SendCustomService
{
}
