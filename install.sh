#!/usr/bin/env bash
# Installs on a Debian machine what the build, the tests and the start need: a window under Xvfb, SDL2 and
# OpenAL for MonoGame, Mesa's GL, FreeImage and ffmpeg for MonoGame's content pipeline (dotnet-mgcb) and
# the DejaVu font that the placeholder sprite fonts name. The .NET SDK is the machine's own.
set -euo pipefail
cd "$(dirname "$0")"
if [ "$(id -u)" -eq 0 ]; then sudo=""; else sudo="sudo"; fi
packages="xvfb xauth libsdl2-2.0-0 libopenal-dev libgl1-mesa-dri libfreeimage-dev ffmpeg fonts-dejavu-core fontconfig"
if ! dpkg -s $packages > /dev/null 2>&1; then
  $sudo apt-get update -qq
  DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -qq $packages > /dev/null
fi
# dotnet-mgcb runs ffmpeg and ffprobe only under these names, found on the PATH.
$sudo ln -sf "$(command -v ffmpeg)" /usr/local/bin/mgcb-ffmpeg
$sudo ln -sf "$(command -v ffprobe)" /usr/local/bin/mgcb-ffprobe
dotnet tool restore > /dev/null
