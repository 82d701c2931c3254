namespace ServerClientCommon
{
    /// <summary>
    /// Results of login, registration and recovery.
    /// </summary>
    public enum LoginReturnCode
    {
        OK = 0,
        ERR_INVALID_LOGIN_LENGTH,
        ERR_INVALID_LOGIN_CHAR,
        ERR_INVALID_PASSWORD_LENGTH,
        ERR_INVALID_PASSWORD_CHAR,
        ERR_INVALID_EMAIL,
        ERR_EMAIL_DUPLICATE,
        ERR_DUPLICATE_USERINFO,
        ERR_EMAIL_USER_NOT_FOUND
    }
}
