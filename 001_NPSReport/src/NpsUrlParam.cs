using System.Reflection;

namespace NPSReport {
    [Obfuscation(Exclude = true)]
    public class NpsUrlParam
    {
        private string _1104tid;

        public string tid
        {
            get { return _1104tid; }
            set { _1104tid = value; }
        }
        private string _1104did;

        public string did
        {
            get { return _1104did; }
            set { _1104did = value; }
        }
        private int _1104pid;

        public int pid
        {
            get { return _1104pid; }
            set { _1104pid = value; }
        }

        private string _1104pv;

        public string pv
        {
            get { return _1104pv; }
            set { _1104pv = value; }
        }
        /// <summary>
        /// The only constructor always assigns uid, so this empty default is always replaced, and a
        /// null argument stays null.
        /// </summary>
        private string _1104uid = string.Empty;

        public string uid
        {
            get { return _1104uid; }
            set { _1104uid = value; }
        }
        private int _1104ut;

        public int ut
        {
            get { return _1104ut; }
            set { _1104ut = value; }
        }
        private double _1104cz;

        public double cz
        {
            get { return _1104cz; }
            set { _1104cz = value; }
        }
        public NpsUrlParam(string tid,string did, int pid, string pv ,string uid, int ut, double cz)
        {
            this.tid = tid;
            this.did = did;
            this.pid = pid;
            this.pv = pv;
            this.uid = uid;
            this.ut = ut;
            this.cz = cz;
        }
        public override string ToString()
        {
            // Returns JSON, not display text. Json.NET writes the public properties, so each
            // property name becomes a key in the report and renaming one changes the payload. Null
            // strings are written as null.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    }
}
