/*
 * Wraps a native menu-skinning module: each method forwards to Module functions, and the sidebar
 * flag reaches the module only when SetDefault reinitializes it.
 */
using System.Runtime.InteropServices;
using MFCUT.SymImport;


namespace SkinMenuMgr {
  public class SkinMenu {
    private bool SideBar;
	private unsafe MenuRender * render;

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Initialize(uint dwMenuStyle, int nSBWidth) {
      // Any nonzero native result counts as success.
      return (Module.init(dwMenuStyle, nSBWidth) != 0);
    }
    
    public void Release() {
      Module.uninit();
    }

    public void SetColor(int nColor, uint color) {
      Module.setcolor(nColor, color);
    }

    public void SetBlue() {
      Module.setcolor(4, 0xFFEBC8);
      Module.setcolor(8, 0x644600);
      Module.setcolor(16, 0x966400);
    }

    public unsafe void SetDefault() {
      Module.uninit();
      // The sidebar adds bit 2 to the always-set bit 4, so true gives 6 and false gives 4.
      uint num1 = ((uint) (this.SideBar ? 2 : 0)) | 4;
      Module.init(num1, 8);
      // Set after re-initializing, handing the module this instance's render pointer.
      Module.g_render = (ISkinMenuRender*) this.render;
    }

    public void SetWhite() {
      Module.setcolor(4, 0xFBFEFB);
      Module.setcolor(8, 0);
      Module.setcolor(16, 0xEAF2F6);
    }

    /// <summary>
    /// Only stores the flag; SetDefault must run afterward to apply it.
    /// </summary>
    public void SetSileBar([MarshalAs(UnmanagedType.U1)] bool sideBar) {
      SideBar = sideBar;
    }
  }
}
