// Stand-in for the host server's message store mail sender ("MessageStore", "MessageStoreMailSender")
// and its mail templates: instead of going to a mail server, each mail is written as a text file
// (headers, blank line, body) into the folder the settings file names under MailFolder, by default
// <temp>/atlas-mail.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CALBEREL.Atlas.Config;

namespace CALBEREL.Atlas.MessageStore
{
  public class MailItem
  {
    public MailItem(string subject, string body)
    {
      Subject = subject ?? string.Empty;
      Body = body ?? string.Empty;
    }

    public string To { get; set; }
    public string Subject { get; set; }
    public string Body { get; set; }
  }

  public interface IMessageStoreMailSender
  {
    Task SendEmailAsync(MailItem a_mail);
  }

  public class MessageStoreMailSender : IMessageStoreMailSender
  {
    public const string MailFolderKey = "MailFolder";
    private static int m_counter;

    // The folder the mails are written to.
    public static string MailFolder
    {
      get
      {
        string folder = ATConfigFile.GetValue(MailFolderKey);
        return string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), "atlas-mail") : folder;
      }
    }

    // Writes the mail before it returns; the task is already completed then.
    public Task SendEmailAsync(MailItem a_mail)
    {
      if (a_mail == null)
      {
        throw new ArgumentNullException("a_mail");
      }
      if (string.IsNullOrEmpty(a_mail.To))
      {
        throw new ArgumentException("The mail has no recipient.", "a_mail");
      }

      string folder = MailFolder;
      System.IO.Directory.CreateDirectory(folder);
      string name = string.Format("{0:yyyyMMdd-HHmmss-fff}-{1}.eml", DateTime.UtcNow, Interlocked.Increment(ref m_counter));
      StringBuilder text = new StringBuilder();
      text.Append("To: ").Append(a_mail.To).Append("\r\n");
      text.Append("Subject: ").Append(a_mail.Subject).Append("\r\n");
      text.Append("Date: ").Append(DateTime.UtcNow.ToString("r")).Append("\r\n");
      text.Append("\r\n");
      text.Append(a_mail.Body);
      System.IO.File.WriteAllText(Path.Combine(folder, name), text.ToString(), new UTF8Encoding(false));
      return Task.FromResult(true);
    }
  }
}

namespace CALBEREL.Atlas.MessageStore.MailTemplates
{
  public class MailTemplate
  {
    public MailTemplate(string language, string subject, string body)
    {
      Language = language;
      Subject = subject;
      Body = body;
    }

    public string Language { get; private set; }
    public string Subject { get; private set; }
    public string Body { get; private set; }

    // A mail with every placeholder (key) in subject and body replaced by its value.
    public MailItem CreateMailItem(Dictionary<string, string> a_replacements)
    {
      string subject = Subject;
      string body = Body;
      if (a_replacements != null)
      {
        foreach (KeyValuePair<string, string> kv in a_replacements)
        {
          subject = subject.Replace(kv.Key, kv.Value ?? string.Empty);
          body = body.Replace(kv.Key, kv.Value ?? string.Empty);
        }
      }
      return new MailItem(subject, body);
    }
  }

  // The templates of one mail configuration (e.g. "UserPasswordResetMailConfig"), one per language.
  public class MailTemplateLoader
  {
    private const string DefaultLanguage = "en";

    // Built-in templates: configuration -> language -> subject, body.
    private static readonly Dictionary<string, Dictionary<string, string[]>> m_builtIn =
      new Dictionary<string, Dictionary<string, string[]>>
      {
        {
          "UserPasswordResetMailConfig", new Dictionary<string, string[]>
          {
            {
              "en", new[]
              {
                "Your password has been reset",
                "Hello,\r\n\r\nthe password of your account [USER_LOGIN_NAME] has been reset.\r\n" +
                "Your new password is: [USER_PASSWORD]\r\n\r\nPlease change it after your next login.\r\n"
              }
            },
            {
              "de", new[]
              {
                "Ihr Kennwort wurde zurückgesetzt",
                "Hallo,\r\n\r\ndas Kennwort Ihres Kontos [USER_LOGIN_NAME] wurde zurückgesetzt.\r\n" +
                "Ihr neues Kennwort lautet: [USER_PASSWORD]\r\n\r\nBitte ändern Sie es nach der nächsten Anmeldung.\r\n"
              }
            }
          }
        }
      };

    private readonly string m_configName;
    private Dictionary<string, MailTemplate> m_templates = new Dictionary<string, MailTemplate>(StringComparer.OrdinalIgnoreCase);

    public MailTemplateLoader(string a_configName)
    {
      if (a_configName == null)
      {
        throw new ArgumentNullException("a_configName");
      }
      m_configName = a_configName;
      Reload();
    }

    // (Re)reads the templates of the configuration.
    public void Reload()
    {
      Dictionary<string, MailTemplate> templates = new Dictionary<string, MailTemplate>(StringComparer.OrdinalIgnoreCase);
      Dictionary<string, string[]> languages;
      if (m_builtIn.TryGetValue(m_configName, out languages))
      {
        foreach (KeyValuePair<string, string[]> kv in languages)
        {
          templates[kv.Key] = new MailTemplate(kv.Key, kv.Value[0], kv.Value[1]);
        }
      }
      m_templates = templates;
    }

    // The template for the language ("de-DE" falls back to "de", then to English); null if the
    // configuration has no templates.
    public MailTemplate GetTemplate(string a_language)
    {
      MailTemplate template;
      string language = a_language ?? string.Empty;
      if (m_templates.TryGetValue(language, out template))
      {
        return template;
      }
      int dash = language.IndexOfAny(new[] { '-', '_' });
      if (dash > 0 && m_templates.TryGetValue(language.Substring(0, dash), out template))
      {
        return template;
      }
      return m_templates.TryGetValue(DefaultLanguage, out template) ? template : null;
    }
  }
}
