using BRADERA.Win32API;

namespace BRADERA.GUI
{
}
