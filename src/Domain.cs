using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
namespace BulkDomainWhois
{
    public partial class Domain
    {
        public string Zone
        {
            get
            {
                if (string.IsNullOrEmpty(this.zone))
                {
                    // An empty zone is not kept as a cached value, so it is worked out again on
                    // each read.
                    this.zone = this.GetZone();
                }
                if (this.zone != null)
                {
                    return this.zone;
                }
                throw new Exception("Can't get domain zone for - " + this.DomainName);
            }
        }
        public string DomainName
        {
            set
            {
                this.domainName = value.ToLower();
                // Reading Zone here works out the new name's zone as soon as the name is set, so a
                // name with no zone throws at assignment instead of at first use.
                this.zone = null;
                string zone = this.Zone;
            }
            get
            {
                return this.domainName;
            }
        }
        protected string GetZone()
        {
            string result = null;
            try
            {
                result = GetZoneFromDomainName(this.DomainName);
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user and becomes null, which makes Zone throw.
                MessageBox.Show(ex.Message);
                result = null;
            }
            return result;
        }
        /// <summary>
        /// The zone at the end of a name, by the rule of Form1.GetZone: "shop.example.co.uk"
        /// gives "co.uk", "example.com" gives "com", and "" when nothing matches.
        /// </summary>
        public static string GetZoneFromDomainName(string domainName)
        {
            return Regex.Match(domainName, "\\.([a-z]{2,4}\\.[a-z]{2,4}|[a-z]{2,4})$", RegexOptions.IgnoreCase).Groups[1].Value;
        }
        public DataGridViewRow Row;
        protected string zone;
        protected string domainName;
    }
}
