/*
 * Carries one user account's login name, password, nickname, category and lock flag as plain
 * read-write properties with no checks, so a new instance holds null strings and an unlocked
 * (false) flag until a caller assigns them.
 */
namespace Model
{
    public class Account
    {
        private string loginid;     //登陆名称
        public string LoginID
        {
            get { return loginid; }
            set { loginid = value; }
        }

        private string loginpwd;    //登陆密码       
        public string LoginPwd
        {
            get { return loginpwd; }
            set { loginpwd = value; }
        }

        private string nickname;    //用户昵称  
        public string NickName
        {
            get { return nickname; }
            set { nickname = value; }
        }

        private string typeid;       //用户的类别 state：(超级管理员 SuperAdministrator 管理员  Administrator 普通用户 OrdinaryUsers ) 
        public string TypeID
        {
            get { return typeid; }
            set { typeid = value; }
        }

        private bool islock;        //账户是否被锁定
        /// <summary>
        /// Spelled with a lowercase first letter, unlike its siblings, so any lookup by member name
        /// must match it exactly.
        /// </summary>
        public bool isLock
        {
            get { return islock; }
            set { islock = value; } 
        }
     }

}
