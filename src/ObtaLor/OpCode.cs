namespace ObtaLor
{
    /// <summary>
    /// 操作类型。The value is the key of JalreRiaSdk's controllers and the opCode the Android side
    /// answers with, so the order matters.
    /// </summary>
    public enum OpCode
    {
        RequestLogin,           // 0 登录
        RequestPay,             // 1 支付
        RequestCheckOrderList,  // 2 漏单查询（恢复购买）
        RequestAD               // 3 广告
    }
}
