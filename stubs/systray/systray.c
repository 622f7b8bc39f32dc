/* Stand-in for the Windows notification area (the system tray), which Xvfb lacks: a small window that
 * takes the freedesktop system-tray selection (_NET_SYSTEM_TRAY_S<screen>) and docks each icon that a
 * program's NotifyIcon asks to dock (SYSTEM_TRAY_REQUEST_DOCK), side by side, so that the icons can be
 * clicked (xdotool) and their menus opened. Prints "docked <window id>" for each icon.
 * Build: gcc -o systray systray.c -lX11     Run: DISPLAY=:N ./systray & */
#include <stdio.h>
#include <X11/Xlib.h>

#define SYSTEM_TRAY_REQUEST_DOCK 0
#define ICON_SIZE 24

int main(void)
{
    Display *d = XOpenDisplay(NULL);
    int screen, x = 0;
    char name[32];
    Window root, host;
    Atom selection, opcode, manager;
    XEvent e;

    if (!d) {
        fprintf(stderr, "systray: cannot open display\n");
        return 1;
    }
    screen = DefaultScreen(d);
    root = RootWindow(d, screen);
    host = XCreateSimpleWindow(d, root, 0, 0, 10 * ICON_SIZE, ICON_SIZE, 0, 0, WhitePixel(d, screen));
    XStoreName(d, host, "systray");
    snprintf(name, sizeof name, "_NET_SYSTEM_TRAY_S%d", screen);
    selection = XInternAtom(d, name, False);
    opcode = XInternAtom(d, "_NET_SYSTEM_TRAY_OPCODE", False);
    manager = XInternAtom(d, "MANAGER", False);
    XSetSelectionOwner(d, selection, host, CurrentTime);
    XMapWindow(d, host);

    /* Tells programs already running that a tray is there. */
    e.xclient.type = ClientMessage;
    e.xclient.window = root;
    e.xclient.message_type = manager;
    e.xclient.format = 32;
    e.xclient.data.l[0] = CurrentTime;
    e.xclient.data.l[1] = selection;
    e.xclient.data.l[2] = host;
    e.xclient.data.l[3] = e.xclient.data.l[4] = 0;
    XSendEvent(d, root, False, StructureNotifyMask, &e);
    XFlush(d);

    for (;;) {
        XNextEvent(d, &e);
        if (e.type == ClientMessage && e.xclient.message_type == opcode
            && e.xclient.data.l[1] == SYSTEM_TRAY_REQUEST_DOCK) {
            Window icon = (Window)e.xclient.data.l[2];
            XReparentWindow(d, icon, host, x, 0);
            XResizeWindow(d, icon, ICON_SIZE, ICON_SIZE);
            XMapWindow(d, icon);
            XFlush(d);
            x += ICON_SIZE;
            printf("docked %lu\n", (unsigned long)icon);
            fflush(stdout);
        }
    }
}
