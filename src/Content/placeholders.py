#!/usr/bin/env python3
# Writes the blank placeholder art and sounds of Content.mgcb: each texture one flat colour, sized for
# where the code draws it in its 1024x552 design space, and each sound a short silent WAV.
# Run from this folder: python3 placeholders.py
import os
import struct
import zlib

SKY, GRASS, WOOD, PANEL = (135, 206, 235, 255), (60, 150, 60, 40), (120, 80, 40, 255), (250, 235, 200, 255)
BUTTON, PRESSED, HEADER, LOCK = (255, 170, 40, 255), (200, 120, 20, 255), (90, 60, 160, 255), (90, 90, 90, 255)
PAGE = (255, 255, 240, 200)
BALLOONS = [(232, 12, 72), (231, 11, 11), (235, 88, 15), (153, 226, 9), (12, 139, 224), (121, 13, 228)]

TEXTURES = {
    # Full-screen layers; what covers another screen is translucent.
    "bg1": (1024, 552, SKY), "bg2": (1024, 552, GRASS), "bg11": (1024, 552, (0, 0, 0, 96)),
    "title": (1024, 552, (255, 255, 255, 32)), "help11": (1024, 552, (0, 0, 0, 64)),
    "cloud": (200, 80, (255, 255, 255, 255)), "cloud1": (160, 60, (255, 255, 255, 255)),
    "base": (1224, 52, WOOD), "fan": (60, 60, (160, 160, 160, 255)), "stand": (120, 160, (80, 80, 80, 255)),
    # Panels, pages and headers.
    "frame": (640, 520, PANEL), "levelFrame": (640, 420, PANEL), "modesu1": (540, 400, PANEL),
    "modesu2": (540, 400, PANEL), "help00": (560, 300, PAGE), "abt": (540, 500, PAGE),
    "go": (440, 100, HEADER), "modes": (160, 50, HEADER), "abtHeader": (180, 50, HEADER),
    "instructions": (180, 50, HEADER), "mediumL": (200, 60, HEADER), "hardL": (200, 60, HEADER),
    "pause": (200, 60, HEADER), "succ": (200, 60, (40, 160, 40, 255)), "fail": (200, 60, (200, 40, 40, 255)),
    "retry": (200, 60, HEADER),
    # Buttons: the level menus step 120 from (357,190), so menu buttons stay under 110 wide; Play stays
    # above the about page's OK at (425,450), which the home page hears too.
    "ok": (160, 60, BUTTON), "ok1": (160, 60, PRESSED), "exit1": (80, 80, PRESSED), "exit2": (80, 80, BUTTON),
    "res1": (140, 80, BUTTON), "res2": (140, 80, PRESSED), "cont1": (140, 80, BUTTON), "cont2": (140, 80, PRESSED),
    "r1": (140, 80, BUTTON), "r2": (140, 80, PRESSED),
    "Others/play": (200, 45, BUTTON), "Others/play1": (200, 45, PRESSED),
    "Others/easy1": (120, 80, BUTTON), "Others/easy2": (120, 80, PRESSED),
    "Others/med1": (120, 80, BUTTON), "Others/med2": (120, 80, PRESSED),
    "Others/hard1": (120, 80, BUTTON), "Others/hard2": (120, 80, PRESSED),
    "Others/Ins": (60, 60, PRESSED), "Others/Ins1": (60, 60, BUTTON), "Others/set1": (60, 60, PRESSED),
    "Others/set2": (60, 60, BUTTON), "Others/help1": (60, 60, BUTTON), "Others/help2": (60, 60, PRESSED),
    "Others/SoundOn": (60, 60, (40, 160, 40, 255)), "Others/SoundOff": (60, 60, (160, 40, 40, 255)),
    "Buttons/play1": (70, 70, BUTTON), "Buttons/pause1": (70, 70, PRESSED),
    # The level HUD.
    "Buttons/lifeBar": (220, 60, (255, 255, 255, 128)), "Buttons/life": (32, 32, (220, 30, 30, 255)),
    "score": (70, 40, HEADER), "bestScore": (110, 40, HEADER), "Buttons/gra": (150, 50, (255, 255, 255, 128)),
    "Buttons/lives": (60, 40, HEADER), "Buttons/timer": (60, 60, HEADER), "Buttons/timer1": (60, 60, PRESSED),
    "Buttons/gHat": (120, 40, HEADER), "Buttons/rHat": (120, 40, HEADER), "Buttons/rgHat": (120, 40, HEADER),
    "Buttons/ga": (30, 30, (60, 200, 60, 255)), "Buttons/gh": (30, 30, (60, 200, 60, 255)),
    "Buttons/ra": (30, 30, (220, 30, 30, 255)), "Buttons/rh": (30, 30, (220, 30, 30, 255)),
    "Buttons/s1": (50, 30, HEADER), "Buttons/s50": (50, 30, HEADER),
    # The bow (its origin is (45,94)), the arrow and what is shot.
    "HeadIdle": (90, 188, WOOD), "HeadDrag": (90, 188, (150, 100, 50, 255)),
    "HeadRelease": (90, 188, (100, 60, 30, 255)), "body": (60, 120, (70, 110, 170, 255)),
    "arrow": (60, 12, (60, 40, 20, 255)), "Fruits/green": (30, 30, (60, 200, 60, 255)),
    "Fruits/redap": (30, 30, (220, 30, 30, 255)), "Others/app": (150, 150, (150, 90, 60, 255)),
    "Fruits/balloonBreak": (60, 70, (255, 255, 255, 160)),
    "Buttons/Lives1": (50, 65, (255, 105, 180, 255)), "Buttons/Lives2": (50, 65, (235, 85, 160, 255)),
    # The level choice: the grid steps 124 by 95 from (290,155), clear of the buttons at x 750.
    "Locks/lock": (80, 70, (60, 60, 60, 200)), "Locks/lock1": (80, 70, LOCK),
}
for number in range(10):
    TEXTURES["Numbers/%d" % number] = (16, 24, (30 + 20 * number, 30, 30, 255))
for level in range(1, 11):
    TEXTURES["Level/l%d" % level] = (80, 70, BUTTON)
    TEXTURES["Locks/l%d" % level] = (80, 70, PRESSED)
    TEXTURES["Ins/ins%d" % level] = (540, 400, PAGE)
    TEXTURES["Ins/h%d" % level] = (540, 400, PAGE)
TEXTURES["Ins/basic"] = (540, 400, PAGE)
for level in range(1, 21):
    TEXTURES["Challenges/l%d" % level] = (220, 50, HEADER)
for index, (r, g, b) in enumerate(BALLOONS, 1):
    TEXTURES["Fruits/b%d" % index] = (50, 65, (r, g, b, 255))
    TEXTURES["Fruits/b%d%d" % (index, index)] = (50, 65, (r * 4 // 5, g * 4 // 5, b * 4 // 5, 255))
for normal, pressed in (("home", "home1"), ("menu", "menu1"), ("retry1", "retry2"), ("rewind1", "rewind2"),
                        ("n1", "n2"), ("ba1", "ba2")):
    TEXTURES["Buttons/" + normal] = (90, 80, BUTTON)
    TEXTURES["Buttons/" + pressed] = (90, 80, PRESSED)

SOUNDS = ["tick", "release", "shot", "ballPop", "bg", "life"]


def png(width, height, rgba):
    row = b"\0" + bytes(rgba) * width
    data = zlib.compress(row * height, 9)

    def chunk(kind, body):
        return struct.pack(">I", len(body)) + kind + body + struct.pack(">I", zlib.crc32(kind + body))
    header = struct.pack(">IIBBBBB", width, height, 8, 6, 0, 0, 0)
    return b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", header) + chunk(b"IDAT", data) + chunk(b"IEND", b"")


def wav(seconds=0.1, rate=44100, channels=2):
    frames = bytes(int(seconds * rate) * channels * 2)
    fmt = struct.pack("<HHIIHH", 1, channels, rate, rate * channels * 2, channels * 2, 16)
    return (b"RIFF" + struct.pack("<I", 36 + len(frames)) + b"WAVEfmt " + struct.pack("<I", 16) + fmt
            + b"data" + struct.pack("<I", len(frames)) + frames)


for name, (width, height, rgba) in TEXTURES.items():
    os.makedirs(os.path.dirname(name) or ".", exist_ok=True)
    with open(name + ".png", "wb") as out:
        out.write(png(width, height, rgba))
os.makedirs("Sounds", exist_ok=True)
for name in SOUNDS:
    with open("Sounds/%s.wav" % name, "wb") as out:
        out.write(wav())
print(len(TEXTURES), "textures,", len(SOUNDS), "sounds")
