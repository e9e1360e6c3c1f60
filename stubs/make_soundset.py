#!/usr/bin/env python3
# Stand-in sound set: the real one comes from the maker's server. Writes a sine tone at each
# note's pitch, C1 to B7 with flats, into OUT/piano, and short clicks into OUT/rhythm (the
# metronome's defaults "2,0" and "2,3" point there). Usage: make_soundset.py OUT
import math, os, struct, sys, wave

RATE = 22050
NAMES = ["C", "Db", "D", "Eb", "E", "F", "Gb", "G", "Ab", "A", "Bb", "B"]


def write(path, freq, seconds, decay):
    frames = bytearray()
    for n in range(int(RATE * seconds)):
        t = n / RATE
        frames += struct.pack("<h", int(12000 * math.exp(-decay * t) * math.sin(2 * math.pi * freq * t)))
    with wave.open(path, "wb") as w:
        w.setnchannels(1)
        w.setsampwidth(2)
        w.setframerate(RATE)
        w.writeframes(bytes(frames))


out = sys.argv[1]
os.makedirs(os.path.join(out, "piano"), exist_ok=True)
os.makedirs(os.path.join(out, "rhythm"), exist_ok=True)
for octave in range(1, 8):
    for i, name in enumerate(NAMES):
        path = os.path.join(out, "piano", f"{name.lower()}{octave}.wav")
        if not os.path.exists(path):
            # MIDI note number: C4 is 60, A4 (440 Hz) is 69.
            write(path, 440 * 2 ** ((12 * (octave + 1) + i - 69) / 12), 1.0, 2.0)
for i in range(4):
    path = os.path.join(out, "rhythm", f"click{i}.wav")
    if not os.path.exists(path):
        write(path, 1000 + 500 * i, 0.05, 60.0)
