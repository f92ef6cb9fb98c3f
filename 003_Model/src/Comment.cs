/*
 * Holds one reader comment tied to an article through CID, with the commenter's nickname, text,
 * time, title and referring address, all as unchecked read-write properties.
 */
namespace Model
{
    public class Comment
    {
        /// <summary>
        /// An int that is zero on a new instance until a value is assigned.
        /// </summary>
        private int id;             //评论表唯一ID，自增列
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// A string, the same type as Article.ID, so the two can be compared without conversion.
        /// </summary>
        private string cid;         //被评论的文章ID
        public string CID
        {
            get { return cid; }
            set { cid = value; }
        }

        private string name;        //评论用户昵称
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string contents;    //评论内容
        public string Contents
        {
            get { return contents; }
            set { contents = value; }
        }

        private string addtime;     //评论时间
        public string AddTime
        {
            get { return addtime; }
            set { addtime = value; }
        }

        private string title;       //评论内容的标题
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        private string urlreferrer;  //来路地址
        public string UrlReferrer
        {
            get { return urlreferrer; }
            set { urlreferrer = value; }
        }
    }
}
