using System;
using System.Net;
using System.Net.Mail;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LorvaTia
{
    /// <summary>
    /// Wraps one MailMessage and sends it over SMTP; call InitMessage before each Send, since Send
    /// passes the stored message as is and then releases it with its attachment files.
    /// </summary>
    class SendMail
    {
        private string host;
        private Boolean enableSsl;
        private string mailAccount;
        private string mailPassword;
        private MailMessage message;//邮件绑定类

        public string Host
        {
            get
            {
                return host;
            }

            set
            {
                host = value;
            }
        }

        public Boolean EnableSsl
        {
            get
            {
                return enableSsl;
            }

            set
            {
                enableSsl = value;
            }
        }

        public string MailAccount
        {
            get
            {
                return mailAccount;
            }

            set
            {
                mailAccount = value;
            }
        }

        public string MailPassword
        {
            get
            {
                return mailPassword;
            }

            set
            {
                mailPassword = value;
            }
        }

        /// <summary>  
        /// 初始化邮件类  
        /// </summary>  
        /// <param name="messageFrom">发送邮箱</param>  
        /// <param name="messageTo">接收邮箱</param>  
        /// <param name="messageSubject">邮箱标题</param>  
        /// <param name="messageBody">邮箱内容</param>  
        /// <param name="attach">附件列表</param>  
        public void InitMessage(MailAddress messageFrom , string messageTo 
            , string messageSubject,string messageBody,List<string> attach)
        {
            // Each call starts a fresh message; one prepared before and not sent is released.
            if (message != null)
            {
                message.Dispose();
            }
            message = new MailMessage();
            if (attach != null)
            {
                for(int a = 0; a < attach.Count; a++)
                {
                    // Each path is opened as an Attachment here, so a missing file throws at this
                    // point, before any recipient is set.
                    message.Attachments.Add(new Attachment(attach[a]));
                }
            }
            message.From = messageFrom;
            message.To.Add(messageTo);
            message.Subject = messageSubject;
            message.Body = messageBody;


        }

        /// <summary>
        /// 发送初始化过后的邮件
        /// </summary>
        public void Send()
        {
            SmtpClient client = new SmtpClient();  
            client.Host = host;  
            // The port is fixed at 25 whatever the EnableSsl setting.
            client.Port = 25;  
            client.EnableSsl = enableSsl;  
            client.Credentials = new System.Net.NetworkCredential(mailAccount, mailPassword);  
            // Failures are shown to the user rather than thrown, so callers cannot tell whether
            // the send succeeded.
            try  
            {  
                client.Send(message);
                MessageBox.Show("Send OK");
            }  
            catch(Exception e)  
            {
                MessageBox.Show(e.Message);
            }
            client.Dispose();
            message.Dispose();
            message = null;
            
        } 
    }  
}  
