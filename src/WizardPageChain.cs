using System.Collections.Generic;

namespace ConfigurationWizard
{
    /// <summary>
    /// The pages in walking order. Pages marked to be skipped are passed over in both directions.
    /// </summary>
    public class WizardPageChain
    {
        private ConfiggurationWizBase m_wizard;
        private List<BasePage> m_pages = new List<BasePage>();
        private HashSet<WizardPageType> m_skipped = new HashSet<WizardPageType>();
        private int m_current = -1;

        public WizardPageChain(ConfiggurationWizBase wizard)
        {
            m_wizard = wizard;
        }

        public void Add(BasePage page)
        {
            m_pages.Add(page);
        }

        public BasePage GetCurrentPage()
        {
            return m_current >= 0 ? m_pages[m_current] : null;
        }

        public void PageTobeskiped(WizardPageType pageType)
        {
            m_skipped.Add(pageType);
        }

        public bool isPreviosPageSkiped()
        {
            return m_current > 0 && m_skipped.Contains(m_pages[m_current - 1].pageType);
        }

        public bool GoNext()
        {
            return MoveTo(1);
        }

        public bool GoBack()
        {
            return MoveTo(-1);
        }

        // Shows the nearest page in the given direction that is not marked skipped; false when
        // there is none, and the current page stays.
        private bool MoveTo(int step)
        {
            int index = m_current + step;
            while (index >= 0 && index < m_pages.Count && m_skipped.Contains(m_pages[index].pageType))
            {
                index += step;
            }
            if (index < 0 || index >= m_pages.Count)
            {
                return false;
            }
            if (m_current >= 0)
            {
                m_pages[m_current].Hide();
            }
            m_current = index;
            m_pages[index].Show();
            m_pages[index].pageLoad();
            return true;
        }
    }
}
