using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AutoMate.Plugins
{
    /// <summary>
    /// A stateless implementation of an ActionControl.  E.g. No events exist.
    /// These are used to get general data about an action.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public abstract class ActivityInfo
    {
        protected ActivityInfo()
        {
            object[] xAttrs = GetType().GetCustomAttributes(typeof(ActivityAttribute), false);
            if (xAttrs != null && xAttrs.Length > 0)
                Id = ((ActivityAttribute)xAttrs[0]).Id;
            ActivityMetadataAttribute metadata = GetMetadata();
            if (metadata != null)
                Category = metadata.GetResourcedProperty("CategoryResource");
        }

        public ActionInfo Action
        {
            get;
            // allow the new internal ActivityPlugin assignment
            internal set;
        }

        /// <summary>
        /// The id assigned to this class at publish-time to uniquely identify this activity class.
        /// </summary>
        public string Id
        {
            get;
            // The behind-the-scene code that determines the controls for this instance can
            // update the Id, as well, in the situation that the Id is empty.
            internal set;
        }

        public string Category
        {
            get;
            // allow the new internal ActivitPlugin assignment
            internal set;
        }

        /// <summary>
        /// Get the label of the group in the grid (property browser).  This will
        /// typically be the C# class assigned name.
        /// </summary>
        public string Label
        {
            get { return GetMetadata().GetResourcedProperty("LabelResource"); }
        }

        public string Title
        {
            get { return GetMetadata().GetResourcedProperty("TitleResource"); }
        }

        public virtual System.Drawing.Icon Icon
        {
            get { return null; }
        }

        /// <summary>
        /// A comma-delimited string that should only be specified in your resource.
        /// </summary>
        public IEnumerable<string> GetKeywords()
        {
            string k;
            IEnumerable<string> keywords;

            ActivityMetadataAttribute metadata = GetMetadata();
            if ((k = metadata.GetResourcedProperty("KeywordsResource")) != null)
            {
                string[] strs = k.Split(',');

                // trim each keyword, select the ones that are not empty.
                keywords = strs.Select(keyword => keyword.Trim()).Where(keyword => keyword.Length > 0);
            }
            else
                keywords = new string[0];

            // remove the duplicates.
            return keywords.Distinct();
        }

        /// <summary>
        /// A convenience method that provides a string for a current binding attribute.
        /// 
        /// If the description is empty, the ListView implementation will default to using
        /// the GetTitle()
        /// </summary>
        /// <returns>
        /// The return may return the same value as Title, or it may contain additional information
        /// about the instance of this activity.
        ///  --  Click Test 15 times (Single)
        ///  --  Send Test to Tutorial Files (VentraFax)
        /// </returns>
        public virtual string GetStepDescription(AmlParam p)
        {
            DescribeStepArgs e = new DescribeStepArgs()
            {
                Builder = new StringBuilder(),
                Parameters = p,
                Binder = CreateBinder(p, new InfoContext(this))
            };

            DescribeStep(e);
            return e.Builder.ToString();
        }

        public DescribeStepArgs GetStepDescriptionDetail(AmlParam p)
        {
            DescribeStepArgs e = new DescribeStepArgs()
            {
                Builder = new StringBuilder(),
                Parameters = p,
                Binder = CreateBinder(p, new InfoContext(this))
            };

            DescribeStep(e);
            if(e.Builder.Length < 1)
                e.Builder.Append(GetStepDescription(p));
            return e;
        }

        public virtual void DescribeStep(DescribeStepArgs args)
        {
        }

        public virtual void DeclareExceptions(IList<AutoMateException> exceptions)
        {
        }

        private static T GetFirstAttribute<T>(object obj) where T : Attribute
        {
            Type a = obj.GetType();
            object[] attr = a.GetCustomAttributes(typeof(T), false);
            if (attr == null || attr.Length < 1)
                return null;

            return (T)attr[0];
        }

        public ActivityMetadataAttribute GetMetadata()
        {
            ActivityMetadataAttribute info = GetFirstAttribute<ActivityMetadataAttribute>(this);
            if (info == null)
                throw new NullReferenceException("Missing activity metadata");

            return info;
        }

        protected string GetSessionName(AmlParam p)
        {
            return Action.GetSessionName(p);
        }

        public IDataBinder CreateBinder(AmlParam p, IContext context)
        {
            object[] attrs = GetType().GetCustomAttributes(typeof(ActivityAttribute), false);
            if(attrs.Length < 1)
                return null;

            ActivityAttribute attr = attrs[0] as ActivityAttribute;
            if(attr == null || attr.BinderType == null)
                return null;

            IDataBinder binder = null;
            if ((binder = Activator.CreateInstance(attr.BinderType) as IDataBinder) != null)
                binder.Load(p, context);
            return binder;
        }

        /// <summary>
        /// A static utility method that determines if this string is encrupted or not.
        /// 
        /// Idea from SerializableRegistry.Encrypt().
        /// </summary>
        public static bool IsEncrypted(string s, string passphrase)
        {
            if (string.IsNullOrWhiteSpace(s))
                return false;

            s = s.Trim();
            if (!s.StartsWith("am2", StringComparison.InvariantCultureIgnoreCase))
                return false;

            if (!s.EndsWith("ame", StringComparison.InvariantCultureIgnoreCase))
                return false;

            try
            {
                string b = s.Substring(3, s.Length - 6);
                byte[] bytes = Convert.FromBase64String(b);
            }
            catch
            {
                return false;
            }

            return true;
        }

        public bool IsEncrypted(string s)
        {
            return IsEncrypted(s, Action.CryptPassphrase);
        }

        public string GetUpdatedAML(AmlParam p)
        {
            IDataBinder binder = CreateBinder(p, new InfoContext(this));
            
            // if this thing actually has binding information, clear the existing binding
            // so that a new one is created with the latest information.
            if (binder != null)
            {
                p.ClearBinderAttributes();
                binder.Save(p, new InfoContext(this));
            }

            return p.Markup;
        }

        public string GetUpdatedAML(AmlParam p, Interop.AM10ActionPluginTemplate.IAM10UpgradeCallback upgradeCallback)
        {
            IDataBinder binder = CreateBinder(p, new UpdateContext(this, upgradeCallback));

            // if this thing actually has binding information, clear the existing binding
            // so that a new one is created with the latest information.
            if (binder != null) 
            {
                p.ClearBinderAttributes();
                binder.Save(p, new UpdateContext(this, upgradeCallback));
            }

            return p.Markup;
        }

        /// <summary>
        /// An implementation for IContext that can be used from the GetInfo
        /// method.
        /// </summary>
        private class InfoContext : IContext
        {
            public InfoContext(ActivityInfo info)
            {
                Info = info;
            }

            public ActivityInfo Info { get; private set; }

            public bool IsCryptoAvailable
            {
                get { return false; }
            }

            public bool IsEncrypted(string str)
            {
                return Info.IsEncrypted(str);
            }

            public bool IsEncrypted(string str, string passphrase)
            {
                return ActivityInfo.IsEncrypted(str, passphrase);
            }

            public string Decrypt(string encrypted, string passphrase)
            {
                return encrypted;
            }

            public string Encrypt(string decrypted, string passphrase)
            {
                return decrypted;
            }

            public string Decrypt(string encrypted)
            {
                return encrypted;
            }

            public string Encrypt(string decrypted)
            {
                return decrypted;
            }

            public string ApplicationDataPath
            {
                get { return Info.Action.Plugin.Component.GetApplicationDataPath(); }
            }
        }

        /// <summary>
        /// An implementation for IContext that will be used only during upgrading (true update method).  Expects
        /// a callback.
        /// </summary>
        private class UpdateContext : IContext
        {
            public UpdateContext(ActivityInfo info)
            {
                Info = info;
            }

            public UpdateContext(ActivityInfo info, Interop.AM10ActionPluginTemplate.IAM10UpgradeCallback upgradeCallback)
            {
                Info = info;
                UpgradeCallback = upgradeCallback;
            }

            public ActivityInfo Info { get; private set; }
            public Interop.AM10ActionPluginTemplate.IAM10UpgradeCallback UpgradeCallback { get; private set; }

            public bool IsCryptoAvailable
            {
                get
                {
                    if(UpgradeCallback != null)
                        return true;
                    return false;
                }
            }

            public bool IsEncrypted(string str)
            {
                return Info.IsEncrypted(str);
            }

            public bool IsEncrypted(string str, string passphrase)
            {
                return ActivityInfo.IsEncrypted(str, passphrase);
            }

            public string Decrypt(string encrypted, string passphrase)
            {
                if (UpgradeCallback != null)
                {
                    return UpgradeCallback.UpgradePassword(encrypted, passphrase, Info.Action.CryptPassphrase);
                }

                return encrypted;
            }

            public string Encrypt(string decrypted, string passphrase)
            {
                return decrypted;
            }

            public string Decrypt(string encrypted)
            {
                if (UpgradeCallback != null)
                {
                    return UpgradeCallback.UpgradePassword(encrypted, Info.Action.CryptPassphrase, Info.Action.CryptPassphrase);
                }

                return encrypted;
            }

            public string Encrypt(string decrypted)
            {
                return decrypted;
            }

            public string ApplicationDataPath
            {
                get { return Info.Action.Plugin.Component.GetApplicationDataPath(); }
            }
        }
    }
}
