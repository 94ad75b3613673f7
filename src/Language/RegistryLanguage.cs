using CALBEREL.Atlas.Registry;

namespace CALBEREL.Atlas.User.Language
{
    [ATRegistrySet("RegistryLanguage", "")]
    public class RegistryLanguage : ATRegistrySetArray
    {
        /// <summary>
        /// The language of the user.
        /// </summary>
        [ATRegistryUnit("language", ATRegistryDepartments.Department.User)]
        private string m_language = "";

        /// <summary>
        /// The accessor method of the Language memeber.
        /// </summary>
        public string Language
        {
            get
            { 
                return m_language; 
            }
            set 
            { 
                m_language = value; 
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public RegistryLanguage()
        {
        }
    }
    
}
