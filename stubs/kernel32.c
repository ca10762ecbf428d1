/* Windows の kernel32.dll の代わり（Mono 用）：GetCurrentPackageFullName だけ。
   MSIX パッケージでないプログラムに Windows が返す APPMODEL_ERROR_NO_PACKAGE を返す。 */
#include <stdint.h>

int GetCurrentPackageFullName(uint32_t *packageFullNameLength, uint16_t *packageFullName)
{
    (void)packageFullName;
    if (packageFullNameLength) *packageFullNameLength = 0;
    return 15700;
}
