/*
 * A tabbed InterfaceManager that shows one GameObject from Tabs at a time and puts the matching
 * TabsTexture on the Background's main and emission maps. Start opens the first tab after the base
 * setup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Melmeria.UI
{
    public class InterfaceGroup : InterfaceManager
    {
        public List<GameObject> Tabs;
        public List<Texture> TabsTexture;
        public MeshRenderer Background;
        private int currentTab = 0;
        /// <summary>
        /// Set 1-based but stored and read 0-based: setting 2 shows Tabs[1], and the getter then
        /// returns 1.
        /// </summary>
        public int CurrentTab
        {
            get { return this.currentTab; }
            set
            {
                activeTab(value - 1);
            }
        }


        void activeTab(int tab)
        {
            currentTab = tab;
            for (int i = 0; i < Tabs.Count; i++)
            {
                if (i == currentTab)
                {
                    Tabs[i].SetActive(true);
                }
                else
                {
                    Tabs[i].SetActive(false);
                }
            }

            // TabsTexture is indexed with the same value, so it needs an entry for every tab. An
            // index outside it, such as −1 from setting CurrentTab to 0, throws after all tabs
            // have already been hidden.
            Background.material.SetTexture("_MainTex", TabsTexture[currentTab]);
            Background.material.SetTexture("_EmissionMap", TabsTexture[currentTab]);
        }



        // Start is called before the first frame update
        protected override void Start()
        {
            base.Start();
            this.CurrentTab = 1;
        }




    }
}
