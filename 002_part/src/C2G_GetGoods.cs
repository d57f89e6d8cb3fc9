// 请求物品/开关设置（首次登录）
public class C2G_GetGoods
{
}
