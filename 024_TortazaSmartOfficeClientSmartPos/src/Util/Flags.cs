/*
 * Holds a set of boolean options, one private field and one read-write property each. Every
 * property only reads or writes its own field and checks nothing. The constructor gives each
 * option its starting value. Callers can then change any of them in any order, because no option
 * depends on another.
 */
using System;

namespace Tortaza.SmartOffice.Client.SmartPost.Util
{
    internal class Flags
    {
        #region ATTRIBUTES
        private bool m_MakeZip;
        private bool m_LinkOnly;
        private bool m_MarkPrivate;
        private bool m_HideContactUI;
        private bool m_PostAttachements;
        private bool m_EnableCheckBox;
        /// <summary>
        /// This field is exposed through the property EnableActivityChBox, not through a property
        /// with a matching name.
        /// </summary>
        private bool m_EnableFollowUpActivity;
        private bool m_EnablePrivate;
        private bool m_EnableCategory;
        private bool m_EnableKeyword;
        private bool m_EnableLinkOnly;
        private bool m_EnablePreviouslyPostedTo;
        private bool m_ShareDoc;
        #endregion

        /// <summary>
        /// After construction, MakeZip, LinkOnly, PostAttachements and every Enable option except
        /// EnablePreviouslyPostedTo are true. MarkPrivate, HideContactUI, EnablePreviouslyPostedTo
        /// and ShareDoc are false. Code that creates a Flags and changes nothing gets exactly these
        /// values.
        /// </summary>
        public Flags()
        {
            m_MakeZip = true;
            m_LinkOnly = true;
            m_MarkPrivate = false;
            m_HideContactUI = false;
            m_PostAttachements = true;
            m_EnableCheckBox = true;
            m_EnableFollowUpActivity = true;
            m_EnablePrivate = true;
            m_EnableCategory = true;
            m_EnableKeyword = true;
            m_EnableLinkOnly = true;
            m_EnablePreviouslyPostedTo = false;
            m_ShareDoc = false;
        }

        #region PROPERTIES
        public bool MakeZip
        {
            get { return m_MakeZip; }
            set { m_MakeZip = value; }
        }

        public bool LinkOnly
        {
            get { return m_LinkOnly; }
            set { m_LinkOnly = value; }
        }

        public bool MarkPrivate
        {
            get { return m_MarkPrivate; }
            set { m_MarkPrivate = value; }
        }

        public bool HideContactUI
        {
            get { return m_HideContactUI; }
            set { m_HideContactUI = value; }
        }

        public bool PostAttachements
        {
            get { return m_PostAttachements; }
            set { m_PostAttachements = value; }
        }

        public bool EnableCheckBox
        {
            get { return m_EnableCheckBox; }
            set { m_EnableCheckBox = value; }
        }

        /// <summary>
        /// Reads and writes m_EnableFollowUpActivity. A maintainer searching for that field by name
        /// will find this property instead.
        /// </summary>
        public bool EnableActivityChBox
        {
            get { return m_EnableFollowUpActivity; }
            set { m_EnableFollowUpActivity = value; }
        }

        public bool EnablePrivate
        {
            get { return m_EnablePrivate; }
            set { m_EnablePrivate = value; }
        }

        public bool EnableCategory
        {
            get { return m_EnableCategory; }
            set { m_EnableCategory = value; }
        }

        public bool EnableKeyword
        {
            get { return m_EnableKeyword; }
            set { m_EnableKeyword = value; }
        }

        public bool EnableLinkOnly
        {
            get { return m_EnableLinkOnly; }
            set { m_EnableLinkOnly = value; }
        }

        public bool EnablePreviouslyPostedTo
        {
            get { return m_EnablePreviouslyPostedTo; }
            set { m_EnablePreviouslyPostedTo = value; }
        }

        public bool ShareDoc
        {
            get { return m_ShareDoc; }
            set { m_ShareDoc = value; }
        }
        #endregion
    }
}
