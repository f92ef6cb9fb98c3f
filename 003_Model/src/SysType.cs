/*
 * Describes one node of a type tree used for menu, game and article categories; each node records
 * its parent, its root, its depth and a sort order, and the properties store these without
 * checking that they agree.
 */
namespace Model
{
    public class SysType
    {
        private int depth;          //深度
        public int Depth
        {
            get { return depth; }
            set { depth = value; }
        }

        /// <summary>
        /// A string rather than a bool, so the shown and hidden values are set by callers.
        /// </summary>
        private string isshow;      //是否在网站显示本结点
        public string IsShow
        {
            get { return isshow; }
            set { isshow = value; }
        }

        private string kind;        //类型标识:菜单类型  游戏类型  文章类型
        public string Kind
        {
            get { return kind; }
            set { kind = value; }
        }

        /// <summary>
        /// Holds another node's type ID; nothing here ensures that node exists or shares the same
        /// root.
        /// </summary>
        private string parentid;    //父结点
        public string ParentID
        {
            get { return parentid; }
            set { parentid = value; }
        }

        private string rootid;      //根结点
        public string RootID
        {
            get { return rootid; }
            set { rootid = value; }
        }

        private int sort;           //排序
        public int Sort
        {
            get { return sort; }
            set { sort = value; }
        }

        private string typeid;      //ID
        public string TypeID
        {
            get { return typeid; }
            set { typeid = value; }
        }

        private string typename;    //类型名
        public string TypeName
        {
            get { return typename; }
            set { typename = value; }
        }
      }
}
