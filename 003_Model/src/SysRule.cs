/*
 * Describes one commission rule with a start value, an end value, a rate and a rule kind, in a
 * class marked Serializable so standard runtime serializers can persist or transfer it.
 */
using System;

namespace Model
{
    [Serializable]
    public class SysRule
    {
        private string id;          //ID
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        private double svalue;         //规则的开始指标
        public double Svalue
        {
            get { return svalue; }
            set { svalue = value; }
        }

        /// <summary>
        /// Unlike the numeric start value, the end value is a string, so comparing a figure against
        /// the range needs a parse first.
        /// </summary>
        private string rvalue;      //规则的结束指标
        public string Rvalue
        {
            get { return rvalue; }
            set { rvalue = value; }
        }

        private double rate;        //佣金比率
        public double Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        private string kind;   //规则类型（代理商规则  经销商规则）
        public string Kind
        {
            get { return kind; }
            set { kind = value; }
        }

        private string mark;
        public string Mark
        {
            get { return mark; }
            set { mark = value; }
        }

    }
}
