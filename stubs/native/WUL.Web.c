/* Stand-in for the renderer's WUL.Web.dll (see the README): there is no page to run a script in, so
   wkeRunJsByFrame prints the script it was handed, showing what the page would have run. */
#include <stdint.h>
#include <stdio.h>

void *wkeWebFrameGetMainFrame(void *webView)
{
    return webView;
}

void *wkeGlobalExec(void *webView)
{
    return webView;
}

int64_t wkeRunJsByFrame(void *webView, void *frameId, const char *script, unsigned char isInClosure)
{
    printf("wkeRunJsByFrame:%s\n", script);
    fflush(stdout);
    return 0;
}
