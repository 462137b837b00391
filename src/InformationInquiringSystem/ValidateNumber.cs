namespace InformationInquiringSystem
{
    /// <summary>
    /// 登录页的验证码对象（验证码由 PanguYZM2 产生）
    /// </summary>
    public class ValidateNumber
    {
    }
}
