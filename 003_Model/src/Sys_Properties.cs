/*
 * Stores one configurable property: an identifier, a value, its meaning, a kind that groups it, a
 * sort order, a disabled flag and the editor for the value, all as unchecked read-write
 * properties.
 */
namespace Model
{
    public class Sys_Properties
    {
        private string pvalue;       //属性的值
        public string PValue
        {
            get { return pvalue; }
            set { pvalue = value; }
        }

        private string ptext;       //属性的含义
        public string PText
        {
            get { return ptext; }
            set { ptext = value; }
        }

        private int sort;           //排序
        public int Sort
        {
            get { return sort; }
            set { sort = value; }
        }

        private bool islock;        //是否禁用
        public bool IsLock
        {
            get { return islock; }
            set { islock = value; }
        }

        private string kind;        //属性的类型 ： 性别  状态  职业 。。。。
        public string Kind
        {
            get { return kind; }
            set { kind = value; }
        }

        private string editorvalue;      //值的编辑器 rtf/htm
        /// <summary>
        /// Lowercase name unlike its siblings and backed by a field with a different name, so
        /// lookups by member name must use editor.
        /// </summary>
        public string editor
        {
            get { return editorvalue; }
            set { editorvalue = value; }
        }

        private string pname;       //属性的标识
        public string PName
        {
            get { return pname; }
            set { pname = value; }
        }
   }
}
