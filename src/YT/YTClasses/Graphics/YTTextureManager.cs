/*
 * Keeps sprite textures in static slots indexed by TextureID, reached through static methods plus
 * one shared task instance. A slot is filled by LoadTexture, or, for slot 0, by CreateRectTexture
 * during ProcAfterCreateTask. Named regions are then registered on a slot through the SetImageClip
 * overloads, and the hash-keyed DrawClippedTexWithID overloads store a position and scale on such
 * a region. ClearAllSpriteList clears the registered lists of used slots and disposes slots marked
 * by ReleaseTextureLater. The hash-keyed clip, colour and draw calls index the slot directly, so
 * the slot must be filled before they run.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using MagicArrows.YT.YTClasses.Defines;
using MagicArrows.YT.YTClasses.Core;
using MagicArrows.Classes.GarsaDex.GraphicsID;
using MagicArrows.PSMobile;

namespace MagicArrows.YT.YTClasses.Graphics
{

    /// <summary>
    /// Owns every sprite texture in fixed slots indexed by TextureID. The three arrays have one slot
    /// per TextureID up to TEX_ID_MAX, independently of TEXTURELIST_NUM.
    /// </summary>
    public class YTTextureManager : YTTask
    {
        const int TEXTURELIST_NUM = 50;
        private static Graphic2DSprite[] m_SpriteData = new Graphic2DSprite[(int)TextureID.TEX_ID_MAX];
        /// <summary>
        /// True exactly while the matching m_SpriteData slot holds a sprite created here;
        /// ReleaseTexture checks it first, so releasing an empty slot does nothing.
        /// </summary>
        private static bool[] m_UsedSpriteData = new bool[(int)TextureID.TEX_ID_MAX];
        /// <summary>
        /// Set by ReleaseTextureLater; ClearAllSpriteList consumes each flag and resets it.
        /// </summary>
        private static bool[] m_ReleaseLater = new bool[(int)TextureID.TEX_ID_MAX];
        static bool bInitialized = false;
        /// <summary>
        /// Created at type initialization; CreateTask and GetSharedInstance always hand back this
        /// one object.
        /// </summary>
        private static YTTextureManager SharedInstance = new YTTextureManager();


        /// <summary>
        /// インスタンスを生成する
        /// </summary>
        /// <param name="pParentTask">親タスク</param>
        /// <returns>生成したインスタンス</returns>
        public static YTTextureManager CreateTask(YTTask pParentTask)
        {
            // No new object is made; each call re-parents the shared instance when a parent is
            // given and reruns ProcAfterCreateTask, which builds a new rectangle sprite in slot 0.
            YTTextureManager task = GetSharedInstance();

            if (pParentTask != null)
            {
                task.SetParent(pParentTask);
            }

            // 追加直後の処理を行う
            task.ProcAfterCreateTask();

            return task;
        }
    
        public static YTTextureManager GetSharedInstance()
        {
            // On the first call only, InitMembers runs and the instance is attached to the root
            // task if it has no parent; a later SetParent in CreateTask replaces that parent.
            if (!bInitialized) {
                SharedInstance.InitMembers();
                bInitialized = true;
                if (SharedInstance.GetParent() == null) {
                    YTTask rootTask = YTTaskManager.GetRootTask();
                    SharedInstance.SetParent(rootTask);
                }
            }
            return SharedInstance;
        }

        public static void LoadTexture(TextureID ID, string pcFileName, bool filter)
        {
            // The first load wins: if the slot is already filled, the new file is ignored even
            // when its name differs, so ReleaseTexture must come first to replace a texture.
            if (m_SpriteData[(int)ID] != null){return;}
            m_SpriteData[(int)ID] = new Graphic2DSprite();
            m_SpriteData[(int)ID].CreateTexture(pcFileName);
            m_UsedSpriteData[(int)ID] = true;
        }

        public static void ClearAllSpriteList()
        {
            for (int i=0; i<(int)TextureID.TEX_ID_MAX; ++i)
            {
                if (m_UsedSpriteData[i])
                {
                    m_SpriteData[i].CleanupSpirteList();
                }
                if(m_ReleaseLater[i])
                {
                    // Each pending slot is disposed and then triggers its own GC.Collect, so three
                    // pending releases cause three collections.
                    ReleaseTexture((TextureID)i);
                    m_UsedSpriteData[i] = false;
                    m_ReleaseLater[i] = false;
                    GC.Collect();
                }
            }
        }
        private static void CreateTexture(string pName, bool filter)
        {
        }

        private static bool IsRetinaResource(string pName)
        {
            return true;
        }

        public static void LoadTextureAsA8(TextureID nID, string pCFileName, bool	bFilter)
        {
        }


        public static void LoadTextureAsPlain(TextureID nID, CGSize size, float r, float g, float b, float a)
        {
        }


        public static void ReleaseTexture(TextureID nID)
        {
            if (!m_UsedSpriteData[(int)nID]){return;}

            m_SpriteData[(int)nID].Dispose();
            m_SpriteData[(int)nID] = null;
            m_UsedSpriteData[(int)nID] = false;

        }
    
        public static void ReleaseTextureLater(TextureID nID)
        {
            m_ReleaseLater[(int)nID] = true;
        }

        public static void SetImageClip(TextureID nID, float x, float y, float w, float h)
        {
        }

        public static void SetImageClip(string hash_key, TextureID nID, float x, float y, float w, float h)
        {
            if (nID == TextureID.TEX_ID_None) { return; }
            // Passes w and h both as the sprite size and as the source rectangle, so the region
            // keeps its natural size; x=10, y=20, w=30, h=40 gives a 30×40 sprite from pixel
            // (10,20). The int casts truncate, so 30.9 becomes 30.
            m_SpriteData[(int)nID].AddSpriteUV(hash_key, (int)w, (int)h, (int)x, (int)y, (int)w, (int)h);
        }

        public static void SetImageClip(string hash_key, TextureID nID, float x, float y, float sizex, float sizey, float w, float h)
        {
            if (nID == TextureID.TEX_ID_None) { return; }
            // Separate sizex and sizey let the displayed size differ from the w×h source
            // rectangle.
            m_SpriteData[(int)nID].AddSpriteUV(hash_key, (int)sizex, (int)sizey, (int)x, (int)y, (int)w, (int)h);
        }

        public static void SetImageClip(string hash_key, TextureID nID, float x, float y, float sizex, float sizey, float w, float h, int center)
        {
            if (nID == TextureID.TEX_ID_None) { return; }
            m_SpriteData[(int)nID].AddSpriteUV(hash_key, (int)sizex, (int)sizey, (int)x, (int)y, (int)w, (int)h, center);
        }

        public static void SetImageClipForSpriteList(string hash_key, TextureID nID, float x, float y, float sizex, float sizey, float w, float h)
        {
            if (nID == TextureID.TEX_ID_None) { return; }
            // Identical to the matching SetImageClip call except for the trailing true passed to
            // AddSpriteUV.
            m_SpriteData[(int)nID].AddSpriteUV(hash_key, (int)sizex, (int)sizey, (int)x, (int)y, (int)w, (int)h, true);
        }

        public static void SetImageClipForSpriteList(string hash_key, TextureID nID, float x, float y, float sizex, float sizey, float w, float h, int center)
        {
            if (nID == TextureID.TEX_ID_None) { return; }
            m_SpriteData[(int)nID].AddSpriteUV(hash_key, (int)sizex, (int)sizey, (int)x, (int)y, (int)w, (int)h, center, true);
        }

        public static void ClearImageClip()
        {
        }

        public static void SetColor(string hash_key, TextureID nID, float a, float r, float g, float b)
        {
            m_SpriteData[(int)nID].SetSpriteColor(hash_key, a, r, g, b);
        }

        public static void DrawClippedTexWithID(TextureID nID, float fPosX, float fPosY, float fScl)
        {
        }
        public static void DrawClippedTexWithID(string hash_key, TextureID nID, float fPosX, float fPosY, float fScl)
        {
            // One scale value is applied to both axes, with rotation 0.
            DrawClippedTexWithID(hash_key, nID, fPosX, fPosY, fScl, fScl, 0);
        }
        public static void DrawClippedTexWithID(TextureID nID, float fPosX, float fPosY)
        {
            DrawClippedTexWithID(nID, fPosX, fPosY, 1f, 1f, 0);
        }
        public static void DrawClippedTexWithID(string hash_key, TextureID nID, float fPosX, float fPosY)
        {
            DrawClippedTexWithID(hash_key, nID, fPosX, fPosY, 1f, 1f, 0);
        }

        public static void DrawClippedTexWithID(TextureID nID, float fPosX, float fPosY, float fSclW, float fSclH, int nRot)
        {
        }
        public static void DrawClippedTexWithID(string hash_key, TextureID nID, float fPosX, float fPosY, float fSclW, float fSclH, int nRot)
        {
            if (nID == TextureID.TEX_ID_None) return;
            // Nothing is drawn here: the named sprite only receives a position, truncated to int
            // (12.7 becomes 12), and a scale.
            m_SpriteData[(int)nID].SetSpritePos(hash_key, (int)fPosX, (int)fPosY);
            m_SpriteData[(int)nID].SetSpriteScale(hash_key, fSclW, fSclH);
        }


        private void InitMembers()
        {
        }
        public virtual bool ProcAfterCreateTask()
        {
            CreateRectTexture();
            return true;
        }
        public virtual bool Reset()
        {
            ClearImageClip();
            return true;
        }
        public virtual bool Update()
        {
            ProcAutoRelease();
            return true;
        }

        public virtual bool Render()
        {
            return true;
        }

        private static void ProcAutoRelease()
        {
        }
        private static void CreateRectTexture()
        {
            // Slot 0 is filled directly, bypassing LoadTexture, so a LoadTexture call for an ID
            // whose value is 0 returns early without loading.
            m_SpriteData[0] = new Graphic2DSprite();
            m_SpriteData[0].CreateRect();
            m_UsedSpriteData[0] = true;

        }
        public static void ReloadTextures()
        {
        }
        public static void AllRelease()
        {
        }

    }


}
