/// <summary>
/// 服务器配置：登录服地址和端口（本机测试服）
/// </summary>
public class ServerConfig : Singleton<ServerConfig>
{
    /// <summary>
    /// 登录服 ip
    /// </summary>
    public string LoginServerIp = "127.0.0.1";
    /// <summary>
    /// 登录服端口
    /// </summary>
    public int LoginServerPort = 17230;
    /// <summary>
    /// 测试版本 打开日志
    /// </summary>
    public bool mIsTest = false;

    protected ServerConfig()
    {
    }
}
