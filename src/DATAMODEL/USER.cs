/*
 * User row with names, login and contact data, status and type codes, permission flags and a
 * creation time; [Key] marks USER_ID.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DATAMODEL
{
    public partial class USER
    {
        [Key]
        public int USER_ID { get; set; }
        public string F_NAME { get; set; }
        public string L_NAME { get; set; }
        public string Name { get; set; }
        public string EMAIL { get; set; }
        public string PWD { get; set; }
        public string CNIC { get; set; }
        public string CONTACT_NO { get; set; }
        public int? STATUS { get; set; }
        public int? TYPE { get; set; }
        /// <summary>
        /// Each flag is bool?, so a row can leave a permission unset (null) as well as true or
        /// false.
        /// </summary>
        public bool? ADD_OPTION { get; set; }
        public bool? EDIT_OPTION { get; set; }
        public bool? DELETE_OPTION { get; set; }
        public bool? SUPERVISION { get; set; }
        public bool? ADD_VOUCHER { get; set; }
        public DateTime? CREATED_AT { get; set; }
    }
}
