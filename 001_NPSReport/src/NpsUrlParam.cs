/*
 * Carries seven values, all set together by the constructor, and renders them as JSON text through
 * ToString, with the property names as written used as the keys.
 */
using System.Reflection;

namespace NPSReport {
    [Obfuscation(Exclude = true)]
    public class NpsUrlParam
    {
        private string _tid;

        public string tid
        {
            get { return _tid; }
            set { _tid = value; }
        }
        private string _did;

        public string did
        {
            get { return _did; }
            set { _did = value; }
        }
        private int _pid;

        public int pid
        {
            get { return _pid; }
            set { _pid = value; }
        }

        private string _pv;

        public string pv
        {
            get { return _pv; }
            set { _pv = value; }
        }
        /// <summary>
        /// The empty default lasts only until the constructor runs, since the constructor always
        /// assigns the passed argument, so a null uid stays null.
        /// </summary>
        private string _uid = string.Empty;

        public string uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        private int _ut;

        public int ut
        {
            get { return _ut; }
            set { _ut = value; }
        }
        private double _cz;

        public double cz
        {
            get { return _cz; }
            set { _cz = value; }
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
            // Newtonsoft writes each public property under its own name, so ut set to 2 appears as
            // "ut":2.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    }
}
