/* Stands in for the PostScript-to-PDF SDK library ps2pdfsdk.dll (its VeryPDF_PSToPDF entry point).
 * Built as libps2pdfsdk.so beside PadConnect.exe, where Mono finds it for DllImport("ps2pdfsdk.dll").
 * It reads the command line the station passes ("ps2pdf -$ <key> "in.ps" "out.pdf"": a program name,
 * options with one value each, then the input and output paths, quotes grouping; Windows paths are
 * read as MONO_IOMAP reads them) and hands the conversion to Debian's Ghostscript. Returns 0 on success. */
#include <string.h>
#include <unistd.h>
#include <sys/wait.h>

#define MAX_ARGS 16

int VeryPDF_PSToPDF(const char *commandLine)
{
    char buf[4096];
    char *args[MAX_ARGS], *files[2], *p = buf;
    char out[4200];
    int n = 0, nfiles = 0, i, status;
    pid_t pid;

    strncpy(buf, commandLine, sizeof buf - 1);
    buf[sizeof buf - 1] = 0;
    while (n < MAX_ARGS) {
        while (*p == ' ' || *p == '\t')
            p++;
        if (!*p)
            break;
        if (*p == '"') {
            args[n++] = ++p;
            while (*p && *p != '"')
                p++;
        } else {
            args[n++] = p;
            while (*p && *p != ' ' && *p != '\t')
                p++;
        }
        if (*p)
            *p++ = 0;
    }
    for (i = 1; i < n; i++) {
        if (args[i][0] == '-')
            i++;                         /* an option and its value */
        else if (nfiles < 2)
            files[nfiles++] = args[i];
    }
    if (nfiles != 2)
        return -1;
    for (i = 0; i < 2; i++) {
        if (files[i][0] && files[i][1] == ':')
            files[i] += 2;               /* a drive letter goes, as with MONO_IOMAP */
        for (p = files[i]; *p; p++)
            if (*p == '\\')
                *p = '/';
    }
    strcpy(out, "-sOutputFile=");
    strcat(out, files[1]);

    pid = fork();
    if (pid < 0)
        return -1;
    if (pid == 0) {
        execlp("gs", "gs", "-q", "-dSAFER", "-dBATCH", "-dNOPAUSE", "-sDEVICE=pdfwrite", out, files[0], (char *)0);
        _exit(127);
    }
    if (waitpid(pid, &status, 0) != pid)
        return -1;
    return WIFEXITED(status) ? WEXITSTATUS(status) : -1;
}
