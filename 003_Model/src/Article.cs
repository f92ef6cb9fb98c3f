/*
 * Holds one article's fields as read-write properties that store whatever they are given; the
 * date, hidden flag and category are text, while sort order and click count are 64-bit numbers
 * that start at zero.
 */
namespace Model
{
    public class Article
    {
        private string id;              //ID
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        private string title;           //标题
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Kept as text rather than a DateTime, so no date format or range is enforced here.
        /// </summary>
        private string createdate;      //创建日期
        public string CreateDate
        {
            get { return createdate; }
            set { createdate = value; }
        }

        private string contents;        //内容 
        public string Contents
        {
            get { return contents; }
            set { contents = value; }
        }

        private string author;          //作者
        public string Author
        {
            get { return author; }
            set { author = value; }
        }

        /// <summary>
        /// A string rather than a bool, so which values mean hidden is set by the callers; the
        /// property itself accepts any text, including null.
        /// </summary>
        private string islock;          //是否隐藏该文章
        public string IsLock
        {
            get { return islock; }
            set { islock = value; }
        }

        private string keyword;         //关键字
        public string KeyWord
        {
            get { return keyword; }
            set { keyword = value; }
        }

        private long sort;              //排序
        public long Sort
        {
            get { return sort; }
            set { sort = value; }
        }

        private string typeid;          //类型ID
        public string TypeID
        {
            get { return typeid; }
            set { typeid = value; }
        }

        /// <summary>
        /// Starts at zero on a new instance; nothing here increments it, so counting is left to
        /// callers.
        /// </summary>
        private long click;             //点击量
        public long Click
        {
            get { return click; }
            set { click = value; }
        }

        private string kind;        //文章类型： 文章  新闻  活动 
        public string Kind
        {
            get { return kind; }
            set { kind = value; }
        }

        private string introduction;        //简介
        public string Introduction
        {
            get { return introduction; }
            set { introduction = value; }
        }


    }
}
