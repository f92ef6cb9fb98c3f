/*
 * Describes one link or navigation entry: its title, URL, open target, style, image, sort order
 * and kind, with ParentID letting entries nest under another entry. The properties store values as
 * given, with no check on the URL or the parent.
 */
namespace Model
{
    public class TagLink
    {
        private string id;                  //ID
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        private string title;               //标题
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        private int sortid;                   //排序
        public int SortID
        {
            get { return sortid; }
            set { sortid = value; }
        }

        private string url;                 //连接URL
        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        private string target;              //导航仪打开目标
        public string Target
        {
            get { return target; }
            set { target = value; }
        }

        /// <summary>
        /// A string of the same type as ID, so a child entry refers to its parent by that entry's
        /// ID.
        /// </summary>
        private string parentId;            //父结点ID
        public string ParentID
        {
            get { return parentId; }
            set { parentId = value; }
        }

        private string kind;                //连接类型： 底部连接    顶部导航   ...
        public string Kind
        {
            get { return kind; }
            set { kind = value; }
        }

        /// <summary>
        /// Text rather than a bool, unlike Account.isLock, so the hidden and shown values are
        /// whatever callers agree on.
        /// </summary>
        private string islock;              //是否隐藏该连接
        public string IsLock
        {
            get { return islock; }
            set { islock = value; }
        }

        private string style;               //连接的样式
        public string Style
        {
            get { return style; }
            set { style = value; }
        }

        private string imageurl;        //图片路径
        public string ImageUrl
        {
            get { return imageurl; }
            set { imageurl = value; }
        }
    }
}
