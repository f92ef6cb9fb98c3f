/*
 * Shows server, .NET runtime, worker process and memory figures on an admin page, and lets the
 * admin compact a database picked from a list. Page_Load turns off caching and fills every label
 * through GetInfo on the first request. The compaction button runs VACUUMDB and then calls GetInfo
 * again. GetInfo reads server variables, environment values and the current Process, and calls the
 * native GlobalMemoryStatus into a MEMORY_INFO struct. dFileSize turns that struct's byte counts
 * into text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data.OleDb;
using Common;
using Bll;
using Model;
using System.Runtime.InteropServices;

namespace Share.Admin.Systems
{
    public partial class WebInfo : BasePage
    {
  
        //返回系统状态
        [DllImport("kernel32")]
        public static extern void GlobalMemoryStatus(ref MEMORY_INFO meminfo);
        protected void Page_Load(object sender, EventArgs e)
        {
            // Expires of zero and no-cache make the browser fetch fresh figures on each visit
            // instead of showing a cached copy.
            this.Response.Expires = 0;
            this.Response.CacheControl = "no-cache";
            //服务器资料
            if(!this.IsPostBack)
            this.GetInfo();
        }
        /// <summary>
        /// Fills each label from its own source. Only the three Process reads are wrapped, so a
        /// refused query shows fallback text instead of failing the page. The time spent is
        /// measured from the first to the last step.
        /// </summary>
        public void GetInfo()
        {
            System.TimeSpan startime = DateTime.Now.TimeOfDay;
            this.servername.Text = Server.MachineName;//获取或设置此计算机的 NetBIOS 名称。
            this.serverms.Text = Environment.OSVersion.ToString();//获取此环境的平台标识符和版本号的 System.OperatingSystem 对象。
            this.serverip.Text = Request.ServerVariables["LOCAL_ADDR"];
            this.server_name.Text = Request.ServerVariables["http_host"];
            this.serversoft.Text = Request.ServerVariables["server_software"];
            this.servernet.Text = Environment.Version.Major + "." + Environment.Version.Minor + "." + Environment.Version.Build + "." + Environment.Version.Revision;//获取正在运行的 .NET Framework 的当前版本号。
            this.serverhttps.Text = Request.ServerVariables["HTTPS"];
            this.serverport.Text = Request.ServerVariables["server_port"];
            this.serverout.Text = Server.ScriptTimeout.ToString();
            this.servertime.Text = DateTime.Now.ToString();
            // Local offset from UTC in hours. Positive values get a leading plus, e.g. 8 gives
            // "+8"; zero and negative offsets print as they are, e.g. "-5".
            this.serverarea.Text = ((DateTime.Now - DateTime.UtcNow).TotalHours > 0) ? "+" + (DateTime.Now - DateTime.UtcNow).TotalHours.ToString() : (DateTime.Now - DateTime.UtcNow).TotalHours.ToString();

            //.NET相关资料
            try
            {
                // WorkingSet is in bytes, shown in MB with two decimals, e.g. 157810688 gives "150.50 MB".
                this.aspnetn.Text = (System.Diagnostics.Process.GetCurrentProcess().WorkingSet / 1048576.0).ToString("N2") + " MB";
            }
            catch
            {
                this.aspnetn.Text = "系统拒绝提供。";
            }
           
            try
            {
                // Total CPU time of this process, rounded to whole seconds by N0, e.g. 12.6 s
                // shows as "13 秒".
                this.aspnetcpu.Text = System.Diagnostics.Process.GetCurrentProcess().TotalProcessorTime.TotalSeconds.ToString("N0") + " 秒";
            }
            catch
            {
                this.aspnetcpu.Text = "系统拒绝提供。";
            }
            // TickCount is milliseconds since boot, shown in hours with two decimals; it wraps
            // negative after about 24.9 days of uptime.
            this.serverstart.Text = (Environment.TickCount / (3600 * 1000.0)).ToString("N2");
          
            try
            {
                this.prstart.Text = System.Diagnostics.Process.GetCurrentProcess().StartTime.ToString();
            }
            catch
            {
                this.prstart.Text = "系统拒绝提供。";
            }
            // Both values come from the process environment; an unset variable gives null, which
            // the label shows as empty.
            this.cpuc.Text = Environment.GetEnvironmentVariable("NUMBER_OF_PROCESSORS");
            this.cputype.Text = Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER");
            // GlobalMemoryStatus fills this struct in place; the sizes are pointer-sized (SIZE_T), so
            // a 64-bit process gets byte totals above 4 GB.
            MEMORY_INFO mi = new MEMORY_INFO();
            // Passed by reference so the native call can write into the struct in place.
            GlobalMemoryStatus(ref mi);
            this.LbdwMemoryLoad.Text = mi.dwMemoryLoad + " %";
            // Each UIntPtr is cast to ulong and widened to double for dFileSize, e.g. 8589934592
            // bytes shows as "8192 MB".
            this.LbdwTotalPhys.Text =dFileSize((ulong)mi.dwTotalPhys );
            this.LbdwAvailPhys.Text = dFileSize((ulong)mi.dwAvailPhys);
            this.LbdwTotalPageFile.Text = dFileSize((ulong)mi.dwTotalPageFile);
            this.LbdwAvailPageFile.Text = dFileSize((ulong)mi.dwAvailPageFile);
            this.LbdwTotalVirtual.Text = dFileSize((ulong)mi.dwTotalVirtual);
            this.serverppath.Text = Request.ServerVariables["APPL_PHYSICAL_PATH"];
            this.servernpath.Text = Request.ServerVariables["path_translated"];
            this.servers.Text = Session.Contents.Count.ToString();
            this.servera.Text = Application.Contents.Count.ToString();
            System.TimeSpan endtime = DateTime.Now.TimeOfDay;
            System.TimeSpan runtimes = endtime.Subtract(startime);
            this.runtime.Text =runtimes.TotalMilliseconds.ToString();
           
            }

        //转换为文件大小格式
        private static string dFileSize(double FileSize)
        {
           // Picks the unit by thresholds: under 1024 stays in bytes unrounded; under 1048576 is
           // divided by 1024; anything larger is divided by 1048576. The last two are rounded to
           // two decimals, e.g. 1536 gives "1.5 KB". There is no GB step, so large sizes stay in
           // MB.
           if(FileSize < 1024)
           {
              return(FileSize + " B");
           }
           else if(FileSize < 1048576)
           {
             return Math.Round(FileSize/1024,2) + " KB";
           }
           else
           {
             return Math.Round(FileSize/1048576,2) + " MB";
           }
        }

        //系统状态
        [StructLayout(LayoutKind.Sequential)]
        public struct MEMORY_INFO
        {
            /// <summary>
            /// Sequential layout keeps the fields in declaration order, matching the order the
            /// native call writes them; reordering, removing or retyping a field would shift every
            /// value after it.
            /// </summary>
            public uint dwLength;//当前结构体大小 
            public uint dwMemoryLoad;//当前内存使用率
            public UIntPtr dwTotalPhys;//总计物理内存大小
            public UIntPtr dwAvailPhys;//可用物理内存大小 
            public UIntPtr dwTotalPageFile;//总计交换文件大小 
            public UIntPtr dwAvailPageFile;//尚可交换文件大小 
            public UIntPtr dwTotalVirtual;//总计虚拟内存大小 
            public UIntPtr dwAvailVirtual;//尚可用虚拟内存大小 
        }

        /// <summary>
        /// Compacts the database named by the current dbName selection and reports the outcome in
        /// lblShow. It then re-runs GetInfo so the figures are read again after compaction.
        /// </summary>
        protected void btnys_Click(object sender, EventArgs e)
        {
            if (Common.SqliteHelper.VACUUMDB(this.dbName.Value))
            {
                this.lblShow.Text = "压缩成功！";
            }
            else
            {
                this.lblShow.Text = "压缩失败";
            }
            GetInfo();
        }
    }
}
